/*
 * Drives the game-over panel. The first FixedUpdate while the panel is active calls
 * initGameOverUI, which records achievements, picks between the repair and rebirth buttons and
 * starts a score count-up. FixedUpdate then feeds startTime into valueShow until the shown score
 * equals m_ScoreValue, and buttonShow reveals the menu buttons. The rebirth handlers resume play
 * from the current position. closedGameOverUI and closedGameOverSecond hide the panel parts and
 * clear isStart, so the next activation runs initGameOverUI again; a static reference set in Start
 * lets other scripts reach this instance through getInstance.
 */
using DLLTest;
using UnityEngine;

public class gameOverData : MonoBehaviour {

	public UILabel m_Score;
	public UILabel m_BestScore;
	public UILabel m_Coins;
	public UISprite m_newBestScore;
    public GameObject m_Rebirth;
    public UILabel m_money;
    public UIButton[] m_buyYes;

	public UIButton m_ButtonRepair;
	public UIButton m_NewGame;
	public UIButton m_MainMenu;
	public UIButton m_Store;
    public UIButton _mRebirth;

    public UIButton m_Video1;

    /// <summary>
    /// Final score of the run, captured in initGameOverUI; it is the target of the count-up and the
    /// value closedGameOverUI saves to the ranks.
    /// </summary>
    private int m_ScoreValue;
	/// <summary>
	/// Seconds of count-up so far, used directly as the Lerp factor, so the label reaches the full
	/// score after about one second.
	/// </summary>
	private float startTime;
    private bool isShow;
    private bool isStart;
    public Transform player;
	//创建本地环境下游戏中能够看见的所有的汽车UI界面
	public GameObject[] select_car_UI;
    public GameObject UIGoldNotEnough;
	/// <summary>
	/// Set only in Start, so getInstance returns null until this component's Start has run.
	/// </summary>
	public static gameOverData _gameoverdata;
    private string carName = string.Empty;

    private float video_Time = 120.0f;

    /// <summary>
    /// currentTime and beforeTime measure the time between successive game-over screens; beforeTime
    /// starts at 0, so the first measurement is Time.time itself.
    /// </summary>
    float currentTime;
    float beforeTime;
    private bool isVideoPlay = true;

	public static gameOverData getInstance(){
		return _gameoverdata;
	}

    private void Awake()
    {
    }

	void Start () {
		_gameoverdata = this;
        player = UIEvent.m_UIevent._TargetCar;
	}

	void FixedUpdate () {

        // isStart makes initialization run once per activation; both close methods reset it, so
        // reopening the panel initializes again.
        if (gameObject.activeSelf && !isStart)
        {
            initGameOverUI();
            isStart = true;
        }

        if (isShow)
        {
			startTime += Time.deltaTime;
			valueShow();
		
			// Lerp clamps its factor to 1, so once startTime reaches 1 the label equals
			// m_ScoreValue and the count-up stops.
			if(int.Parse(m_Score.text) == m_ScoreValue){
				isShow = false;
				startTime = 0.0f;
				buttonShow();
			}
		}

        if (!isVideoPlay)
        {
            m_Coins.text = (UIHUD._UIHUD._Coins * 2).ToString();
            video_Time -= Time.fixedTime;
            if (video_Time <= 0.0f)
            {
                video_Time = 120.0f;
                isVideoPlay = true;
            }
            
        }


    }

    public	void initGameOverUI()
    {
		currentTime = Time.time;
		SwitchAchevement.achievement(26, (currentTime - beforeTime));
		beforeTime = currentTime;

        SwitchAchevement.achievement(0);
		SwitchAchevement.achievement(21, player.position.z);
		
		// rebirthCount is raised by panel_Rebirth_Yes and reset in closedGameOverUI, so after one
		// revival the repair button stays hidden for the rest of the run.
		if(Gameinfo.m_gameinfo.rebirthCount > 0){
			disableButton();
		}else{
			showRepairButton();
		}
		isShow = true;
		// The cast truncates, e.g. a score of 1234.9 becomes 1234.
		m_ScoreValue = (int)UIHUD._UIHUD._Score;
		m_BestScore.text = Gameinfo.m_gameinfo.LoadScore_onematch ().ToString ();
		m_Coins.text = UIHUD._UIHUD._Coins.ToString ();
	
		SwitchAchevement.achievement(14, m_ScoreValue);
        //游戏结束将两辆警车的声音关掉
        soundControl.getInstance().closePoliceCarSound();
    }

    /// <summary>
    /// Opens the rebirth dialog: m_buyYes[0] is shown when at least one item of joy type 2 is
    /// owned, otherwise m_buyYes[1] is shown together with the price label.
    /// </summary>
    public void button_Repair(){
        m_Rebirth.SetActive(true);
        if(Gameinfo.m_gameinfo.Load_joynum (2) > 0){
            m_buyYes[0].gameObject.SetActive(true);
            m_buyYes[1].gameObject.SetActive(false);
            m_money.gameObject.SetActive(false);
        }else{
            m_buyYes[0].gameObject.SetActive(false);
            m_buyYes[1].gameObject.SetActive(true);
            m_money.gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// Clears spawned cars and props, resets the mode level to 1, and makes the player's rigidbody
	/// kinematic without gravity before ResetCarPos moves the car and the state is set to
	/// GameStart.
	/// </summary>
	public void button_NewGame(){
        RiseSdk.Instance.ShowAd("custom");

        produceAICar.getInstance().destroyAll ();
		produceProps.getInstance().destroyAll();
		produceAICar.getInstance().setModeLevel (1);
		JoyEvent.m_joyevent.DestroyAnything ();
		JoyEvent.m_joyevent.Reset ();
		player.GetComponent<Rigidbody>().useGravity = false;
		player.GetComponent<Rigidbody>().isKinematic = true;
		RoadBoth.m_roadboth.ResetCarPos();


        GameState.m_currentState = GameState._currentState.GameStart;
        RoadBoth.m_roadboth.RoadbothEvent();
        UIEvent.m_UIevent.UI_change ();

        SwitchAchevement.achievement(24, Gameinfo.m_gameinfo.LoadMaxDistance());
    }

    public void button_Video1()
    {
		// Removing before adding keeps the handler subscribed once even if the button is pressed
		// repeatedly.
		RiseSdkListener.OnAdEvent -= OnGameOverSuccess;
		RiseSdkListener.OnAdEvent += OnGameOverSuccess;
        RiseSdk.Instance.ShowRewardAd (100);

    }

	private void OnGameOverSuccess(RiseSdk.AdEventType result, int rewardId, string tag, int ad_type){
		
		
		// Unsubscribes on any ad event, so a failed or skipped ad also ends listening for this
		// request.
		RiseSdkListener.OnAdEvent -= OnGameOverSuccess; 
		
		
		// With 50 coins, the label shows 100 and 50 more are added to the stored MoneyDate value.
		if (result == RiseSdk.AdEventType.REWARD_SUCCESS)
		{
			int coins    =  UIHUD._UIHUD._Coins;	
			m_Coins.text = (coins * 2).ToString ();
			
			MyUtilities.SaveAndGetGameData ("MoneyDate", PlayerPrefs.GetInt ("MoneyDate") + coins, MYTypeof.Int);
			m_Video1.gameObject.SetActive(false);
            
		}

        
	}

    public void button_MainMenu()
    {
		SwitchAchevement.achievement(24, Gameinfo.m_gameinfo.LoadMaxDistance());
	}
    
    public void button_Store(){
        produceAICar.getInstance().setModeLevel (1);
		SwitchAchevement.achievement(24, Gameinfo.m_gameinfo.LoadMaxDistance());
	}
    
    
    /// <summary>
    /// 面板_复活_激励玩家免费
    /// </summary>
    public void panel_Rebirth_Yes()
    {
        // Achievement 7 is triggered only while its success flag is still 0.
        if(Gameinfo.m_gameinfo.achievement_IsSuccess[7] == 0){
			SwitchAchevement.achievement(7);
		}
		Gameinfo.m_gameinfo.rebirthCount++;
        produceAICar.getInstance().destroyAll();
		produceProps.getInstance().destroyAll();
        JoyEvent.m_joyevent.DestroyAnything();
        player.GetComponent<Rigidbody>().useGravity = false;
        player.GetComponent<Rigidbody>().isKinematic = true;
        UIEvent.m_UIevent._TargetCar.GetComponent<CarControl>().shadow.SetActive(true);

        // Hides the panel through closedGameOverSecond, which saves no rank, money or distance and
        // leaves rebirthCount as it is.
        GameState.m_currentState = GameState._currentState.GameRestart;
        UIEvent.m_UIevent.UI_change();
		closedGameOverSecond();
        JoyEvent.m_joyevent.InstantiateGoldAndMagnet(RoadBoth.m_roadboth._bothTimes);
        //Save使用激励复活枚举
        Gameinfo.m_gameinfo.Save_UseJoy(2);
        UIHUD._UIHUD.refreshReviveNum();
        produceAICar.getInstance().newCars();
        JoyEvent.m_joyevent.Reset();
        //复活之后两辆警车进入追击状态
        soundControl.getInstance().playPoliceCarSound();
    }
    
    /// <summary>
    /// 面板_复活_购买道具
    /// </summary>
    public void panel_Rebirth_Buy()
    {
        // The price is 2500; exactly 2500 is enough. Save_BuyJoy records the purchase before the
        // revival runs.
        if (Gameinfo.m_gameinfo.LoadMoney () >= 2500)
        {
            Gameinfo.m_gameinfo.Save_BuyJoy(2,2500);
            panel_Rebirth_Yes();
        }
        else
        {
            UIGoldNotEnough.SetActive(true);
        }
    }
    
    /// <summary>
    /// 面板_复活_退出复活
    /// </summary>
    public void panel_Rebirth_closed()
    {
        m_Rebirth.SetActive(false);
    }
    
    private void valueShow(){
		
		
		// Example: with a target of 500 and startTime 0.5, the label shows 250.
		m_Score.text = Mathf.RoundToInt(Mathf.Lerp(0, m_ScoreValue, startTime)).ToString();
		// Once the counted value passes the stored best, the full final score is saved as the
		// best, and the best label then follows the counted value upward.
		if(int.Parse(m_Score.text) > int.Parse(m_BestScore.text)){
			if(!m_newBestScore.gameObject.activeSelf){
				m_newBestScore.gameObject.SetActive(true);
			}
			Gameinfo.m_gameinfo.SaveScore_onematch(m_ScoreValue);
			m_BestScore.text = m_Score.text;
		}
	}

	private void buttonShow(){
		m_NewGame.gameObject.SetActive(true);
		m_Video1.gameObject.SetActive(true);
		m_MainMenu.gameObject.SetActive(true);
		m_Store.gameObject.SetActive(true);
	}

	private void disableButton(){
		m_ButtonRepair.gameObject.SetActive(false);
	}

	private void showRepairButton(){
        _mRebirth.gameObject.SetActive(false);
        m_ButtonRepair.gameObject.SetActive(true);

	}



    /// <summary>
    /// 关闭游戏结束主菜单
    /// </summary>
    public	void closedGameOverUI()
    {
		// Saves the rank entry, the coins from the label (the doubled amount after a rewarded ad)
		// and the distance reached, then resets rebirthCount so the next run offers a revival
		// again.
		Gameinfo.m_gameinfo.Save_GameRanks(m_ScoreValue, UIEvent.m_UIevent._TargetCar.GetComponent<CarControl>()._CarName);
		Gameinfo.m_gameinfo.SaveMoney(int.Parse(m_Coins.text));
		Gameinfo.m_gameinfo.Savedistance(player.transform.position.z);
		showRepairButton();
        m_NewGame.gameObject.SetActive(false);
		m_Video1.gameObject.SetActive(false);
        m_MainMenu.gameObject.SetActive(false);
		m_Store.gameObject.SetActive(false);
        m_Rebirth.gameObject.SetActive(false);
		m_newBestScore.gameObject.SetActive(false); 
		Gameinfo.m_gameinfo.rebirthCount = 0;
        
        isStart = false;
		produceProps.getInstance().isObstacle = false;
		UIHUD._UIHUD.hideBarAlert();
    }
	
	public	void closedGameOverSecond(){
		
		m_NewGame.gameObject.SetActive(false);
		m_Video1.gameObject.SetActive(false);
		m_MainMenu.gameObject.SetActive(false);
		m_Store.gameObject.SetActive(false);
		m_Rebirth.gameObject.SetActive(false);
		m_newBestScore.gameObject.SetActive(false); 
		// Unlike closedGameOverUI, this also deactivates the panel object itself.
		gameObject.SetActive (false);
		isStart = false;
		produceProps.getInstance().isObstacle = false;
		UIHUD._UIHUD.hideBarAlert();
	}

	
	private void newRank(){
    }
}
