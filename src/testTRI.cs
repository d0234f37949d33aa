/*
 * Prints a marker line to the console whenever a collider tagged "npc" enters this object's
 * trigger.
 */
using UnityEngine;

public class testTRI : MonoBehaviour {
	private delegate void goldmove(Transform mytransform);
	private bool ismove = false;
	private goldmove myDelegate;
	// Use this for initialization
	void Start () {
	}

	void LateUpdate()
	{
	}
	void OnTriggerEnter(Collider other)
	{
			if (other.tag == "npc")
			{
				print("kkk-----------------");
				if (JoyEvent.isMagnetOn)
				{
				}
			}
	}
}
