/*
 * Gizmo-driven helper: ticking isstart renames up to Objnum objects named Currentstring to
 * WanttochangeString with 0, 1, 2 and so on added.
 */
using UnityEngine;
using System.Collections;

public class SuperRename : MonoBehaviour {

	public string Currentstring;
	public string WanttochangeString;
	
	public int Objnum;
	
	public bool isstart;
	
	void OnDrawGizmos () {
		
		
		if(isstart){
			
			isstart = false ;
			StartCoroutine(Rename());

		}
		
	}
	
	IEnumerator Rename(){
		

		for ( int i = 0 ; i < Objnum && GameObject.Find(Currentstring) != null ; i ++){

			string _WrittenName = WanttochangeString + i.ToString();

			// Each pass renames the first match, so the next Find returns a different object.
			GameObject.Find(Currentstring).name = _WrittenName;

			yield return _WrittenName;

		}
		

		isstart = false ;
		
	}

}
