/*
 * At Start, requests myurl, splits the reply on double quotes and shows piece 11 in parentheses in
 * txt; SwitchVesion opens piece 19 as a URL.
 */
using UnityEngine;
using System.Collections;

public class httptest : MonoBehaviour{

	WWW mywww;
	public string[] mystring;

	public static httptest m_httptest;
	public string myurl = "http://203.0.113.10:8080/GameCenter/checkVersion?gameId=YOUR_GAME_ID&channelName=default";

	public UILabel txt;

	void Awake(){
		m_httptest = this;
	}

	void Start () {
		StartCoroutine (ConnectServer ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator ConnectServer(){
		mywww = new WWW (myurl);
		
		while (!mywww.isDone) {
			// Yielding the WWW object suspends the coroutine until the request finishes.
			yield return mywww;
		}
		if (mywww.error != null) {
			Debug.Log("error");
		} else {
			// Both separators are the same quote, so the reply must split into at least 12 pieces
			// here and 20 for SwitchVesion.
			mystring = mywww.text.Split (new char[]{ '"', '"' });
			txt.text ="("+ mystring[11]+")";
		}
	}

	IEnumerator DownloadUpdate(){
		WWW newwww = new WWW (mystring [19]);
		
		while (!newwww.isDone) {
			Debug.Log(newwww.progress);
			yield return newwww;
		}
	} 

	public void SwitchVesion(){
		Application.OpenURL(mystring[19]);
	}
}
