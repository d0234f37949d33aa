using UnityEngine;
using System.Collections;

/// <summary>
/// Places the pooled road pieces further along z each time the rider hits a BothRoad trigger.
/// </summary>
public class RoadBoth : MonoBehaviour {

	public static RoadBoth m_roadboth ;
	public bool Isboth ;
	public Transform _Road_one ;
	public Transform _Road_two ;
	public int _road_500_index = 1 ;
	//Driveway index
	public int _road_one_index;
	public int _road_two_index;
	//Use this for the first initialization to avoid muti random 
	public int _bothTimes;


	void Awake () {
		 m_roadboth = this ;
  	}

	void Start () {
		
	}
	

	void Update () {
		if( GameState.m_currentState == GameState._currentState.GameStart ) {
			//Constant update 
			NewRoadSet(Isboth);
			//Instantiate gold and magnet
			JoyEvent.m_joyevent.GetMagnet(15f,JoyEvent.isMagnetOn);
			//Instantiate sheild
			JoyEvent.m_joyevent.ShieldEvent(15f,JoyEvent.UseShield);
			//Instantiate fog light
			JoyEvent.m_joyevent.FogLightEvent(20f,JoyEvent.isFoggy);
		}

	}
	//Invoke this method after hit both racewayevent
	public void RoadbothEvent(){

		// This only raises a flag. Placement happens in the next Update while the state is
		// GameStart.
		Isboth = true ;

	}
	//Excute new racewayevent 


	/// <summary>
	/// news the road set.
	/// </summary>
	/// <param name="_isboth">If set to <c>true</c> _isboth.</param>
	void NewRoadSet (bool _isboth){ 
		
		if (_isboth ) {
			
			BothRoadOne(_road_one_index,_road_two_index,_road_500_index,_bothTimes);
			
			// The counter sets the z offset of the next placement. InstantiateGoldAndMagnet
			// receives the value after the increment.
			_bothTimes ++ ;
			
			JoyEvent.m_joyevent.InstantiateGoldAndMagnet(_bothTimes) ;
			
		}
		
	}


	/// <summary>
	/// Roads the one.
	/// </summary>
	/// <param name="m_PreviousRoadIndex_main">main road index.</param>
	/// <param name="m_PreviousRoadIndex_assistant">assistant road index.</param>
	/// <param name="m_Previous500Index">500 index.</param>
	/// <param name="times">Times.</param>
	void BothRoadOne ( int m_PreviousRoadIndex_main , int m_PreviousRoadIndex_assistant , int m_Previous500Index , int times){
		
		//frist build road
		if (_bothTimes == 0) {
			
			//Main Road index
			int roadIndex = UnityEngine.Random.Range( 0 , 4 ); 
			
			// Range with ints excludes the max, so roadIndex is 0..3 and the next index is at
			// most 4.
			int roadIndex_next = roadIndex + 1 ;
			
			if (roadIndex_next >= OBJBuild.m_roadbuild.roadArr_assistant.Length ) {
				
				roadIndex_next = 0 ;
				
			}
			
			int _500_distance_index = roadIndex ;
			
			//Main road Position
			OBJBuild.m_roadbuild.roadArr_main[roadIndex].position = new Vector3( 0, 0 , 2500 * times);

			_Road_one = OBJBuild.m_roadbuild.roadArr_main[roadIndex] ;
			 
			//500 Distance road position
			OBJBuild.m_roadbuild.road500M[_500_distance_index].position = _Road_one.position + _Road_one.transform.TransformDirection( Vector3.forward * 1000 ) ;
			//Assistant road Position

			OBJBuild.m_roadbuild.roadArr_assistant[roadIndex_next].position = _Road_one.position + _Road_one.transform.TransformDirection( Vector3.forward * 1500 ) ;

			_Road_two = OBJBuild.m_roadbuild.roadArr_assistant[roadIndex_next] ;

			_road_one_index = roadIndex;

			_road_two_index = roadIndex_next;

			_road_500_index = _500_distance_index;

			Isboth  = false ;
			
		}
		//Second build road
		else {
			
			//assistant Road index
			int roadIndex = m_PreviousRoadIndex_assistant;

			int roadIndex_next = roadIndex + 1 ;

			if (roadIndex_next >= OBJBuild.m_roadbuild.roadArr_assistant.Length ) {
				
				roadIndex_next = 0 ;
				
			}
			
			int _500_distance_index = roadIndex_next ;
			
			//Main road Position
			OBJBuild.m_roadbuild.roadArr_main[roadIndex].position = new Vector3( 0, 0 , 2500 * times);
			
			_Road_one = OBJBuild.m_roadbuild.roadArr_main[roadIndex] ;
			
			//500 Distance road position
			OBJBuild.m_roadbuild.road500M[_500_distance_index].position = _Road_one.position + _Road_one.transform.TransformDirection( Vector3.forward * 1000 ) ;
			//Assistant road Position
			
			OBJBuild.m_roadbuild.roadArr_assistant[roadIndex_next].position = _Road_one.position + _Road_one.transform.TransformDirection( Vector3.forward * 1500 ) ;
			
			_Road_two = OBJBuild.m_roadbuild.roadArr_assistant[roadIndex_next] ;

			_road_one_index = roadIndex;
			
			_road_two_index = roadIndex_next;
			
			_road_500_index = _500_distance_index;
			
			if (_road_500_index == m_Previous500Index) {
				
				// Returning here leaves Isboth true, so NewRoadSet runs again next frame with a
				// larger _bothTimes.
				return ; 
				
			}

			Isboth = false ;

			if(JoyEvent.isFoggy== false){
				
				StartCoroutine (RandomTime());
			
			}
			
		}
		
	}
	//Reset car position
	public void ResetCarPos (){
		
		for ( int i = 0 ; i < OBJBuild.m_roadbuild.road500M.Length; i ++ ){

			OBJBuild.m_roadbuild.roadArr_main[i].position = new Vector3 (5000 , 0 , 0) ;

			OBJBuild.m_roadbuild.road500M[i].position = new Vector3 (5000 , 0 , 0) ;
			
			OBJBuild.m_roadbuild.roadArr_assistant[i].position = new Vector3 (5000 , 0 , 0) ;

		}

		// Zeroing the counter makes the next placement take the random first-build branch.
		_bothTimes = 0 ;
		
	}


	public void FogBothEvent(){
		
		JoyEvent.isFoggy = true ;
		
	}


	public IEnumerator RandomTime(){
		
		// With the int overload this yields 25..39 seconds.
		float _RandomTime = Random.Range(25 , 40) ;

		yield return new WaitForSeconds(_RandomTime) ;

		// Fog turns on only if the game is still in GameStart after the wait.
		if(GameState.m_currentState == GameState._currentState.GameStart){
					
			JoyEvent.isFoggy = true ;
			
		}

	}


}
