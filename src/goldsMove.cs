using UnityEngine;

public class goldsMove : MonoBehaviour {

	void Start () {
	
	}
	
	void FixedUpdate () {
	
	}

	private void OnTriggerEnter(Collider other){
		if(other.GetComponent<Collider>().tag == "gold"){
			other.GetComponent<Collider>().gameObject.GetComponent<testGold>().isMove =  JoyEvent.isMagnetOn ? true : false;
		}
	}
}
