/*
 * Animates a horizontal texture strip of frameNumber frames by showing one frame's width and
 * stepping the texture offset.
 */
using UnityEngine;

public class texiao : MonoBehaviour {

	public int index;
	public int frameNumber =5 ;
	public float speed=1;
	float frameRate;
	float myTime;
	int Myindex=0;
	
	// Use this for initialization
	void Start () {
		frameRate= 1f/frameNumber;
	}
	
	// Update is called once per frame
	void Update () {
		myTime += speed*Time.deltaTime;
		// With frameNumber 5 and speed 1, myTime 1.3 gives Myindex 6 and index 1, which is an
		// offset of 0.2. At speed 1 the frames advance five per second.
		Myindex = (int)(myTime*frameNumber)  ;
		index = Myindex%frameNumber;
		GetComponent<Renderer>().material.mainTextureScale=new Vector2( frameRate,1);
		GetComponent<Renderer>().material.mainTextureOffset=new Vector2(index*frameRate,0);
	}
}
