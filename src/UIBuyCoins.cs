using UnityEngine;

public class UIBuyCoins : MonoBehaviour {
	
	public static UIBuyCoins _Instance;
	
	void Start () {
		
		_Instance = this;
	}
	
	
	
	
	void FixedUpdate () {
		
	}
	
	/// <summary>
	/// 关闭自己
	/// </summary>
	public void closeBuyCoinsUI()
	{
		UIEvent.m_UIevent.UI_arr[7].SetActive(false);
	}
	public void closeBuyAllCarUI()
	{
		UIEvent.m_UIevent.UI_arr[8].SetActive(false);
	}
	public void closeBuyAllPropsUI()
	{
		UIEvent.m_UIevent.UI_arr[9].SetActive(false);
	}
	/// <summary>
	/// 关闭自己
	/// </summary>
	public void closePanel_ResurrectionUI()
	{
		UIEvent.m_UIevent.UI_arr[10].SetActive(false);
	}
	/// <summary>
	/// 得到10000金币
	/// </summary>
	public void getCoins_10000()
	{
		AndroidSDK._instance.pay(0);
		#if UNITY_EDITOR
		refreshGoldLabel(10000);
		closeBuyCoinsUI();
		#endif
	}
	public void getCoins_10000_SDKCallback()
	{
		refreshGoldLabel(10000);
		closeBuyCoinsUI();
	}
	/// <summary>
	/// 得到50000金币
	/// </summary>
	public void getCoins_50000()
	{
		AndroidSDK._instance.pay(1);
		#if UNITY_EDITOR
		refreshGoldLabel(50000);
		closeBuyCoinsUI();
		#endif
	}
	public void getCoins_50000_SDKCallback()
	{
		refreshGoldLabel(50000);
		closeBuyCoinsUI();
	}
	/// <summary>
	/// 得到100000金币
	/// </summary>
	public void getCoins_100000()
	{
		AndroidSDK._instance.pay(2);
		#if UNITY_EDITOR
		refreshGoldLabel(100000);
		closeBuyCoinsUI();
		#endif
	}
	public void getCoins_100000_SDKCallback()
	{
		refreshGoldLabel(100000);
		closeBuyCoinsUI();
	}

	//cm-给的支付调用
	public void cmCoins1000()
	{
		AndroidSDK._instance.pay(0);
	}
	public void cmCoins1000Callback(string result)
	{
	}
	//p2厅支付
	public void cmCoins10000()
	{
		AndroidSDK._instance.pay(1);
	}
	public void cmCoins10000Callback(string result)
	{
	}
	public void cmCoins20000()
	{
		AndroidSDK._instance.pay(2);
	}
	public void cmCoins20000Callback(string result)
	{
	}
	public void cmCoins60000()
	{
		AndroidSDK._instance.pay(3);
	}
	public void cmCoins60000Callback(string result)
	{
	}
	public void cmCoins80000()
	{
		AndroidSDK._instance.pay(4);
	}
	public void cmCoins80000Callback(string result)
	{
	}
	public void cmCoins100000()
	{
		AndroidSDK._instance.pay(5);
	}
	public void cmCoins100000Callback(string result)
	{
	}


	/// <summary>
	/// 刷新金币UI的金币数量
	/// </summary>
	private void refreshGoldLabel(int num)
	{
		Gameinfo.m_gameinfo.SaveMoney(num);
		UILabel label = UIEvent.m_UIevent.UI_arr[2].transform.Find("Sprite_Gold/Label_GoldNum").GetComponent<UILabel>();//金币数值
		label.text = ""+Gameinfo.m_gameinfo.LoadMoney();
	}

	/// <summary>
	/// 点击车指排页面的免费金币按钮
	/// </summary>
	public void button_carBuyCoins()
	{	
		RiseSdkListener.OnAdEvent += OnCoinSuccess;
		RiseSdk.Instance.ShowRewardAd(100);
	}
	/// <summary>
	/// 免费金币广告回调
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="rewardId">Reward identifier.</param>
	/// <param name="tag">Tag.</param>
	/// <param name="ad_type">Ad type.</param>
	void OnCoinSuccess(RiseSdk.AdEventType result, int rewardId, string tag, int ad_type)
	{
		//处理免费金币的逻辑
		RiseSdkListener.OnAdEvent -= OnCoinSuccess;
		if(result.Equals(RiseSdk.AdEventType.AdComplete))
		{
			UILabel label = UIEvent.m_UIevent.UI_arr[2].transform.Find("Sprite_Gold/Label_GoldNum").GetComponent<UILabel>();//金币数值
			Gameinfo.m_gameinfo.SaveMoney(200);
			label.text = ""+Gameinfo.m_gameinfo.LoadMoney();
		}
		if(result.Equals(RiseSdk.AdEventType.CloseSuccess))
		{
			RiseSdk.Instance.Toast("Fails free Revive ");
			Debug.LogError("fails: free coin: ");
		}
	}
	/// <summary>
	/// 点击T排页面的免广告按钮
	/// </summary>
	public void button_Rebirth()
	{
		UIEvent.m_UIevent.UI_arr[10].SetActive(true);
	}

	/// <summary>
	/// 点击车大礼包
	/// </summary>
	public void button_carPackage()
	{
		UIEvent.m_UIevent.UI_arr[8].SetActive(true);
	}
	/// <summary>
	/// 点击道具大礼包
	/// </summary>
	public void button_shopPackage()
	{
		if(Application.platform == RuntimePlatform.Android){
			
		}else{
			UIEvent.m_UIevent.UI_arr[9].SetActive(true);
		}
	}

	public void button_PayCar()
	{
		AndroidSDK._instance.pay(9);
	}
	public void button_PayCar_SDKCallback()
	{
		//记录购买的车
		closeBuyAllCarUI();
	}
	public void button_PayProps()
	{
		AndroidSDK._instance.pay(10);
	}
	public void button_PayProps_SDKCallback(string result)
	{
	}
	public void button_Panel_Resurrection_NO()
	{
		//关闭自己
		closePanel_ResurrectionUI();
	}
	public void button_Panel_Resurrection_YES()
	{
		AndroidSDK._instance.pay(8);
	}
	public void button_Panel_Resurrection_YES_SDKCallback()
	{
		//关闭自己
		closePanel_ResurrectionUI();
		//复活
		yes_Callback();
	}



    /// <summary>
    /// 精简版复活，不消耗金币
    /// </summary>
    private void yes_Callback()
    {
		if(Gameinfo.m_gameinfo.achievement_IsSuccess[7] == 0)
		{
			SwitchAchevement.achievement(7);
		}
		produceAICar.getInstance().destroyAll();
		produceProps.getInstance().destroyAll();
		JoyEvent.m_joyevent.DestroyAnything();
		UIEvent.m_UIevent._TargetCar.GetComponent<Rigidbody>().useGravity = false;
		UIEvent.m_UIevent._TargetCar.GetComponent<Rigidbody>().isKinematic = true;
		GameState.m_currentState = GameState._currentState.GameRestart;
		gameOverData.getInstance().closedGameOverSecond();
		JoyEvent.m_joyevent.InstantiateGoldAndMagnet(RoadBoth.m_roadboth._bothTimes);
		UIHUD._UIHUD.refreshReviveNum();
		produceAICar.getInstance().newCars();
		JoyEvent.m_joyevent.Reset();
    }

    #region 支付回调
    public void buyCar3_SDKCallback()
	{
	}

	public void buyCar4_SDKCallback()
	{

	}

	public void buyCar5_SDKCallback()
	{


	}

	public void buyCar6_SDKCallback()
	{

	}

	public void buyCar7_SDKCallback()
	{

	
	}
	#endregion
}
