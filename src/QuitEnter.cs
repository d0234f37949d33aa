/*
 * Counts time in the Normal state and keeps the Yes button unclickable for three seconds while it
 * shows a countdown.
 */
using UnityEngine;

public class QuitEnter : MonoBehaviour {

	public static float quitTime;
	
	public UILabel b_yes;

	public UISprite s_yes;

	public BoxCollider bc_yes;
	

	void Start () {
		
	}
	
	void Enable () {
		
	}

	void Update () {
		Show ();
	}

	void Show (){
		if( GameState.m_currentState == GameState._currentState.Normal && enabled){
			quitTime += Time.deltaTime;
			
			if(quitTime < 3.0f)
			{
				// A quitTime of 0.5 gives 3.5, which truncates to 3, so the label reads 3, 2, 1
				// over the three seconds.
				float timeleft = 4.0f - quitTime ;
				
				timeleft = Mathf.Clamp(timeleft,0,3); 
				
				b_yes.text = ((int)timeleft).ToString();
				
				s_yes.color = Color.red;
				
				bc_yes.size = new Vector2 (0,0);
			}
			else
			{
				b_yes.text = "Yes" ;
				
				s_yes.color = Color.white ;
				
				bc_yes.size = s_yes.localSize ;
			}
		}

	}

}
