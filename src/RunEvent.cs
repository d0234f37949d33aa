/*
 * Once the game starts, drives the rigidbody forward at _enginePower, and a hit with an AI car
 * sets that power to zero.
 */
using UnityEngine;

public class RunEvent : MonoBehaviour {
	public Transform Carbody;
	public Transform mass;
	public float _enginePower = 50;
	
	void Start () {
		
	}
	

	void Update () {
		

		
	}

	void FixedUpdate () {
		

		if (GameState.m_currentState == GameState._currentState.GameStart){

			// This is queued on every physics step in GameStart, so after two seconds Carrun keeps
			// setting the velocity again.
			Invoke("Carrun",2f);


		}

	}

	void Carrun(){

		GetComponent<Rigidbody>().useGravity = true;

		GetComponent<Rigidbody>().velocity =  Vector3.forward * _enginePower;


	}



	void OnCollisionEnter(Collision other){
		print ("Aaaa");
		if( other.collider.tag == "AI"){

			_enginePower = 0;

		}

	}


}
