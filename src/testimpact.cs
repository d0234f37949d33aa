using UnityEngine;

public class testimpact : MonoBehaviour
{
    public bool istest;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	    // istest is read but nothing happens either way.
	    if(istest)
        {

        }
	}
}
