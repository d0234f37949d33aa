/*
 * Sets isMove on gold-tagged colliders it touches to the current magnet state.
 */
using UnityEngine;

public class goldsMove : MonoBehaviour {

	void Start () {
	
	}
	
	void FixedUpdate () {
	
	}

	private void OnTriggerEnter(Collider other){
		if(other.tag == "gold"){
			other.gameObject.GetComponent<testGold>().isMove =  JoyEvent.isMagnetOn;
		}
	}
}
