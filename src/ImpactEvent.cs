using UnityEngine;

/// <summary>
/// The rider being hit: one life lost, or all of them when heavy. With no life left the run ends.
/// The single instance is published through m_impactevent in Awake.
/// </summary>
public class ImpactEvent : MonoBehaviour {

	public static ImpactEvent m_impactevent;
	//撞击提示显示中，道具不可使用
	public static bool isHitShowing;
	public float _HitShowTime = 1f;

	void Awake () {
		m_impactevent = this;
	}

	public void TriggerEvent (bool heavy){
		CarControl car = UIEvent.m_UIevent._TargetCar.GetComponent<CarControl>();
		// 播放音效
		if(Gameinfo.m_gameinfo.Load_SwitchSound()==0)
		{
			soundControl.getInstance().playCarHurtSound();
		}
		UIHUD._UIHUD.showRedAlert();
		isHitShowing = true;
		Invoke("hitOver", _HitShowTime);

		car._CarLife = heavy ? 0 : Mathf.Max(car._CarLife - 1, 0);
		UIHUD._UIHUD.refreshLifeIcon();

		if (car._CarLife == 0){
			// The car falls off the road.
			car.GetComponent<Rigidbody>().isKinematic = false;
			car.GetComponent<Rigidbody>().useGravity = true;
			car.shadow.SetActive(false);
			soundControl.getInstance().closedAllSound();
			GameState.m_currentState = GameState._currentState.Dead;
			UIEvent.m_UIevent.UI_change();
		}
	}

	void hitOver (){
		isHitShowing = false;
		UIHUD._UIHUD.hideRedAlert();
	}
}
