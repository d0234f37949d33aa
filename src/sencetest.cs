/*
 * Starts loading the scene at build index 1 asynchronously as soon as this object starts.
 */
using UnityEngine;
using System.Collections;

public class sencetest : MonoBehaviour {

	public GameObject test;
	// Use this for initialization
	void Start () {
		StartCoroutine(changescene());
	}
	IEnumerator changescene(){
		yield return Application.LoadLevelAsync(1);
		
	}
	
}
