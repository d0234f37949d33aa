using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the UI panels with the game state and leads from screen to screen. The single instance
/// is published through m_UIevent in Awake.
/// </summary>
public class UIEvent : MonoBehaviour {

	public static UIEvent m_UIevent;
	//主角车
	public Transform _TargetCar;
	//0 主菜单，1 加载，2 选车，3 HUD，4 游戏结束，5 暂停，6 退出，7 买金币，8 买全部车，9 买全部道具，10 复活
	public GameObject[] UI_arr = new GameObject[11];
	//赛道预设：主路 00..04，辅路 00_1..04_1，500米路 00..04
	public GameObject[] _RoadPrefabs = new GameObject[15];
	public GameObject _CameraCenter;

	void Awake () {
		m_UIevent = this;
	}

	void Start () {
		// The clones are parked away from the track, as ResetCarPos does, until RoadBoth places them.
		for ( int i = 0 ; i < _RoadPrefabs.Length ; i ++ ){
			Instantiate(_RoadPrefabs[i], new Vector3(5000, 0, 0), Quaternion.identity);
		}
		Instantiate(_CameraCenter, _CameraCenter.transform.position, _CameraCenter.transform.rotation);
		UI_change();
	}

	/// <summary>
	/// Shows the panels of the current state and hides the others of 0 to 5. Entering GameStart
	/// always starts a new race.
	/// </summary>
	public void UI_change (){
		bool[] show = new bool[6];
		switch (GameState.m_currentState){
		case GameState._currentState.Setup:
			show[1] = true;
			break;
		case GameState._currentState.Normal:
			show[0] = true;
			if(Gameinfo.m_gameinfo.Load_SwitchSound() == 0)
			{
				soundControl.getInstance().playMenuBackgroundSound();
			}
			break;
		case GameState._currentState.SelectCar:
			show[2] = true;
			break;
		case GameState._currentState.GameStart:
		case GameState._currentState.GameRestart:
			show[3] = true;
			break;
		case GameState._currentState.Pause:
			show[3] = true;
			show[5] = true;
			break;
		case GameState._currentState.Dead:
			show[3] = true;
			show[4] = true;
			break;
		}
		for ( int i = 0 ; i < show.Length ; i ++ ){
			UI_arr[i].SetActive(show[i]);
		}
		if (GameState.m_currentState == GameState._currentState.GameStart){
			newRace();
		}
	}

	void newRace (){
		soundControl.getInstance().closedMenuBackgroundSound();
		_TargetCar.GetComponent<CarControl>().resetCar();
		UIHUD._UIHUD.resetHUD();
		// What an earlier race's countdown and tutorial left running ends here.
		StopAllCoroutines();
		UIHUD._UIHUD.StopAllCoroutines();
		UIHUD._UIHUD.CancelInvoke("timeCounterOver");
		StartCoroutine(timeCounter());
		if(Gameinfo.m_gameinfo.LoadIsTutorialOver() == 0)
		{
			UIHUD._UIHUD.StartCoroutine("showTutorial");
		}
	}

	//3-2-1 倒计时，每秒一次，最后一次结束倒计时
	IEnumerator timeCounter (){
		while (UIHUD._UIHUD._TimeCounterNum > 0){
			UIHUD._UIHUD.showTimeCounter();
			yield return new WaitForSeconds(1);
		}
		UIHUD._UIHUD.showTimeCounter();
	}

	public void refreshGoldLabel (){
		UI_arr[2].transform.Find("Sprite_Gold/Label_GoldNum").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.LoadMoney().ToString();
	}

	//回到主菜单
	public void button_MainMenu (){
		GameState.m_currentState = GameState._currentState.Normal;
		UI_change();
	}

	//进入选车页面
	public void button_SelectCar (){
		GameState.m_currentState = GameState._currentState.SelectCar;
		UI_change();
		refreshGoldLabel();
	}

	//开始比赛，先清除上一局留下的东西
	public void button_StartGame (){
		produceAICar.getInstance().destroyAll();
		produceProps.getInstance().destroyAll();
		produceAICar.getInstance().setModeLevel(1);
		JoyEvent.m_joyevent.DestroyAnything();
		JoyEvent.m_joyevent.Reset();
		RoadBoth.m_roadboth.ResetCarPos();

		GameState.m_currentState = GameState._currentState.GameStart;
		RoadBoth.m_roadboth.RoadbothEvent();
		UI_change();
	}
}
