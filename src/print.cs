using UnityEngine;

public class print : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		// Inside this class, print resolves to MonoBehaviour.print, which logs Mathf.Atan(0), that
		// is 0.
		print(Mathf.Atan(0));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
