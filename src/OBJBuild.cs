/*
 * Publishes itself as a static instance. During the Setup state it looks up the spawned road
 * clones by name and fills three five-slot arrays with them. It then switches the game to the
 * Normal state and refreshes the UI.
 */
using UnityEngine;

public class OBJBuild : MonoBehaviour {

	public static OBJBuild m_roadbuild;
	bool isRoadsetting;
	//Main Road 
	[HideInInspector]
	public Transform[] roadArr_main= new Transform[5];
	//Assistant Road
	[HideInInspector]
	public Transform[] roadArr_assistant= new Transform[5];
	//500M Road
	[HideInInspector]
	public Transform[] road500M = new Transform[5];
	public Vector3 showTime_scale = new Vector3(1, 1, 1 );
	public Vector3 playTime_scale = new Vector3(1.2f, 1.2f, 1.2f );
	void Start () {

		m_roadbuild = this ;

	}
	

	void Update () {

		if ( GameState.m_currentState == GameState._currentState.Setup && !isRoadsetting ){
		
			SelectOBJ();
			
		}

	}


	void SelectOBJ (){

		//Collect road OBJ if not yet collected
		if ( roadArr_assistant[4] == null ){
			
			// For indices 0 to 4 this looks up names ending in 00(Clone) to 04(Clone), and it
			// fills the same slot in all three arrays.
			for ( int index = 0 ; index < roadArr_main.Length; index ++ ){

				//Get road OBJ
				roadArr_main[index] = GameObject.Find("GP_MOTO2_saidao_0"+index+"(Clone)").transform;
				roadArr_assistant[index] = GameObject.Find("GP_MOTO2_saidao_0"+index+"_1(Clone)").transform;
				road500M[index] = GameObject.Find("GP_MOTO2_suidao_0"+index+"(Clone)").transform;
				
			}
		}


		// Leaving Setup here stops Update from calling SelectOBJ on later frames.
		GameState.m_currentState = GameState._currentState.Normal ; 
		UIEvent.m_UIevent.UI_change();


	}

}
