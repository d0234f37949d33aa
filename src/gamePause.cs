/*
 * Handles the pause menu: restart, resume and the sound toggle. The sound setting is stored as 0
 * for on and 1 for off. changeMusicLabel reads it at Start, and Button_MusicOffOn flips it,
 * updating soundControl, the label and the toggle background under the UI_arr entry at index 5.
 */
using UnityEngine;

public class gamePause : MonoBehaviour {

	public UILabel label_onOff;
	public GameObject gamePauseUI;
	public Transform player;
	public static gamePause m_gamepause;
	private bool isOnOff = true;

	//声音关闭设置 (工具)
 	private void SetSound(bool isonoff){
		// Shows the background child when sound is on and hides it when off.
		UIEvent.m_UIevent.UI_arr[5].transform.Find("Button_ONOFF/Background").gameObject.SetActive(isonoff);
	}

	void Start () {
		m_gamepause = this;
		changeMusicLabel ();
	}
	
	void FixedUpdate () {
		// player is taken from UIEvent in the first FixedUpdate in the GameStart state while it is
		// still null; Button_Restart relies on it.
		if(GameState.m_currentState == GameState._currentState.GameStart && player == null)
		{
            player = UIEvent.m_UIevent._TargetCar;
		}
	}

	public void Button_Restart(){
        //暂停界面广告
		RiseSdk.Instance.ShowAd("custom");
		Time.timeScale = 1;
			produceAICar.getInstance().destroyAll();
			produceProps.getInstance().destroyAll();
			produceAICar.getInstance().setModeLevel(1);
			JoyEvent.m_joyevent.DestroyAnything();
			player.GetComponent<Rigidbody>().useGravity = false;
			player.GetComponent<Rigidbody>().isKinematic = true;
			RoadBoth.m_roadboth.RoadbothEvent();
			RoadBoth.m_roadboth.ResetCarPos();
			// The distance is saved after ResetCarPos has moved the car.
			Gameinfo.m_gameinfo.Savedistance(player.transform.position.z);
			SwitchAchevement.achievement(24, Gameinfo.m_gameinfo.LoadMaxDistance());
			
			GameState.m_currentState = GameState._currentState.GameStart;
			UIEvent.m_UIevent.UI_change();
			JoyEvent.m_joyevent.Reset();
			
    }

    public void Button_Resume(){
		Time.timeScale = 1;
		GameState.m_currentState = GameState._currentState.GameStart;

        soundControl.getInstance().resumeAllSound();
    }
    
    public	void Button_MusicOffOn(){
		isOnOff = !isOnOff;
		soundControl.getInstance().setAllSoundTurnOff(isOnOff);
		switch (isOnOff)
		{
		case true:
			label_onOff.text = "ON";
			Gameinfo.m_gameinfo.Save_SwitchSound(0);
            SetSound(isOnOff);
			break;
		case false:
			label_onOff.text = "OFF";
			Gameinfo.m_gameinfo.Save_SwitchSound(1);
            SetSound(isOnOff);
			break;
		}
    }
	
	public void changeMusicLabel (){
		// A stored value other than 0 or 1 leaves isOnOff and the label unchanged.
		switch (Gameinfo.m_gameinfo.Load_SwitchSound ()){
		case 0:
			isOnOff = true;
			label_onOff.text = "ON";
			SetSound (true);
			break;
		case 1:
			isOnOff = false;
			label_onOff.text = "OFF";
			SetSound (false);
			break;
		}
	}

	public	void pause_closedGameOverUI(){
		gamePauseUI.gameObject.SetActive (false);
		produceProps.getInstance().isObstacle = false;
		UIHUD._UIHUD.hideBarAlert();
	}
}
