using UnityEngine;

/// <summary>
/// The items of a race: coins, the magnet, the shield and the fog with its fog light. The single
/// instance is published through m_joyevent in Awake.
/// </summary>
public class JoyEvent : MonoBehaviour {

	public static JoyEvent m_joyevent;
	//磁铁开启
	public static bool isMagnetOn;
	public static bool UseShield;
	//雾天
	public static bool isFoggy;
	public GameObject _Gold;
	public GameObject _Magnet;
	//每段路的金币排数，每排的金币数
	public int _GoldRows = 10;
	public int _GoldsPerRow = 5;
	public float _GoldSpace = 4;
	//金币离车的最近距离
	public float _AheadOfCar = 50;

	private float magnetTime;
	private float shieldTime;
	private float fogTime;

	void Awake () {
		m_joyevent = this;
	}

	public void Recordgold (){
		UIHUD._UIHUD.refreshCoins(1);
	}

	//磁铁计时
	public void GetMagnet (float time, bool isOn){
		if (isOn){
			magnetTime = Mathf.Min(magnetTime + Time.deltaTime, time);
		}
	}

	public float GetMagnet_time (float time){
		return Mathf.Max(time - magnetTime, 0);
	}

	public void resetMagnet (){
		isMagnetOn = false;
		magnetTime = 0;
	}

	//护盾计时，时间到自动结束
	public void ShieldEvent (float time, bool isOn){
		if (!isOn){
			return;
		}
		if (shieldTime == 0 && Gameinfo.m_gameinfo.Load_SwitchSound() == 0){
			soundControl.getInstance().playShieldProps();
		}
		shieldTime += Time.deltaTime;
		if (shieldTime >= time){
			UseShield = false;
			shieldTime = 0;
		}
	}

	public float Get_ShieldTime (float time){
		return Mathf.Max(time - shieldTime, 0);
	}

	//雾天：开始时显示雾，time 秒后散去
	public void FogLightEvent (float time, bool isOn){
		if (!isOn){
			return;
		}
		if (fogTime == 0){
			UIHUD._UIHUD.showFog();
		}
		fogTime += Time.deltaTime;
		if (fogTime >= time){
			clearFog();
		}
	}

	//使用雾灯道具，立刻驱散雾
	public void resetFoglight (){
		if(Gameinfo.m_gameinfo.Load_SwitchSound()==0)
		{
			soundControl.getInstance().playFogLightProps();
		}
		if (isFoggy){
			clearFog();
		}
	}

	void clearFog (){
		UIHUD._UIHUD.clearFog();
		isFoggy = false;
		fogTime = 0;
	}

	/// <summary>
	/// Lays rows of coins and one magnet on road segment n, from z 2500*(n-1) to 2500*n, ahead of the car.
	/// </summary>
	public void InstantiateGoldAndMagnet (int n){
		float start = Mathf.Max(2500 * (n - 1), UIEvent.m_UIevent._TargetCar.position.z + _AheadOfCar);
		float end = 2500 * n;
		if (start >= end){
			return;
		}
		float rowSpace = (end - start) / _GoldRows;
		for (int row = 0; row < _GoldRows; row++){
			float x = Random.Range(1, 4) * 5 - 10;
			for (int i = 0; i < _GoldsPerRow; i++){
				Instantiate(_Gold, new Vector3(x, 0.7f, start + row * rowSpace + i * _GoldSpace), Quaternion.identity);
			}
		}
		Instantiate(_Magnet, new Vector3(Random.Range(1, 4) * 5 - 10, 0.7f, Random.Range(start, end)), Quaternion.identity);
	}

	//清除金币和磁铁
	public void DestroyAnything (){
		foreach (GameObject gold in GameObject.FindGameObjectsWithTag("gold")){
			Destroy(gold);
		}
		foreach (GameObject magnet in GameObject.FindGameObjectsWithTag("citie")){
			Destroy(magnet);
		}
	}

	public void Reset (){
		resetMagnet();
		UseShield = false;
		shieldTime = 0;
		isFoggy = false;
		fogTime = 0;
		UIHUD._UIHUD.hideMagnet();
		UIHUD._UIHUD.hideFog();
	}
}
