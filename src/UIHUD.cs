/*
 * Runs the in-game HUD. While the state is GameStart, FixedUpdate refreshes the speed bar, the
 * multiplier, the magnet and shield bars and the score, and pops up a distance label at each
 * kilometre. resetHUD restores the per-run counters and labels. Each showTimeCounter call shows
 * one countdown digit. The call after it reaches 0 leads to timeCounterOver, which spawns AI cars
 * and sets _TimeCounterNum to -1. Both item buttons need that -1. Most widgets are reached through
 * child paths under this transform, so renaming them in the scene breaks these lookups.
 */
using System.Collections;
using UnityEngine;

public class UIHUD : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so it points at the last UIHUD to wake.
	/// </summary>
	public static UIHUD _UIHUD;//public
	public CarControl _Car;
	public UIProgressBar _ProgressSpeed;//public
	public UISprite _ProgressSpeedSprite;//public
	public UILabel _LabelSpeed;//public
	public UILabel _LabelMultiplier;//public
	public UILabel _LabelScore;//public
	[HideInInspector] public float _Score;//public
	[HideInInspector] public int _Coins;//public
	public int _TimeCounterNum = 3;//public
	public GameObject _TimeCounter;//public;
	public GameObject _RedAlert;//public
	public GameObject _Fog;//public
	public GameObject _SpeedUp;//public
	private int _SpeedUpID = 1;
	public GameObject[] _BarAlert = new GameObject[3];//public
	public GameObject[] _LabelAddScore;//public
	/// <summary>
	/// One rotating slot (0 to 2) per lane, used by showAddScore to pick which of the lane's three
	/// popup labels to play next.
	/// </summary>
	private int[] _LabelAddScoreID = new int[3] { 0, 0, 0 };
	public GameObject _LabelKM;
	public GameObject _ProgressMagnet;
	public UIProgressBar _ProgressShield;
	private int _MultiplierNum = 1;
	private int _PrevMultiplier = 0;
	private bool _IsShowingDistance = false;

	void Awake() {
		_UIHUD = this;
		_ProgressShield = this.transform.Find("Panel_Item/Button_ItemShield/Progress_ItemShield").GetComponent<UIProgressBar>();
		for(int i=0; i<_LabelAddScoreID.Length; i++) {
			_LabelAddScoreID[i] = 0;
		}
	}

	void Start () {

	}

	void FixedUpdate () {
		if(GameState.m_currentState==GameState._currentState.GameStart) {
			refreshSpeedLabel();
			refreshMagnet();
			refreshShield();
			// Score added per fixed step is velocity / 250 × multiplier. For example, a velocity
			// of 100.0 at x3 adds 0.4 × 3 = 1.2. The rate per second therefore also depends on the
			// fixed timestep.
			float score = _Car._CarVelocity / 50 / 5*_MultiplierNum;
			refreshScore(score);
			if(_Car.transform.position.z>1000) {
				// Fires in the first 10 units past each multiple of 1000 beyond z = 1000. For
				// example, z = 2005 gives 2005 % 1000 = 5. The flag blocks repeats until
				// hideDistance clears it two seconds later.
				if(_Car.transform.position.z%1000<10&&!_IsShowingDistance) {
					_IsShowingDistance = true;
					showDistance();
				}
			}
		}
	}
	//设置hui
	public void resetHUD() {
		// Putting _TimeCounterNum back to 3 disables both item buttons until the countdown
		// finishes. Zeroing _PrevMultiplier makes the next refreshMultiplier treat x1 as a change
		// and redraw its label and colour.
		this.transform.Find("Panel_Tutorial/Label_Tutorial1").gameObject.SetActive(false);
		this.transform.Find("Panel_Tutorial/Label_Tutorial2").gameObject.SetActive(false);
		this.transform.Find("Panel_Tutorial/Label_Tutorial3").gameObject.SetActive(false);
		_TimeCounterNum = 3;
		_Score = 0;
		_Coins = 0;
		_PrevMultiplier = 0;
		_MultiplierNum = 1;
		_IsShowingDistance = false;

		// Gameinfo stock slots 0, 1 and 2 feed the light, shield and repair counters, in that
		// order.
		this.transform.Find("Panel_Item/Button_ItemLight/Label_ItemLight").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.Load_joynum(0).ToString();
		this.transform.Find("Panel_Item/Button_ItemShield/Label_ItemShield").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.Load_joynum(1).ToString();
		this.transform.Find("Sprite_Life/Label_RepairNum").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.Load_joynum(2).ToString();
		refreshLifeIcon();
		// Adding 0 only redraws the coin label, but it still runs the achievement checks.
		refreshCoins(_Coins);
		leftOrRightHand();
		hideFog();
	}

	public void refreshLifeIcon() {
		// Only lives 0 to 3 are handled. Any other value leaves the hearts as they were.
		switch(_Car._CarLife) {
		case 0:
			this.transform.Find("Sprite_Life/Sprite_Heart1").gameObject.SetActive(false);
			this.transform.Find("Sprite_Life/Sprite_Heart2").gameObject.SetActive(false);
			this.transform.Find("Sprite_Life/Sprite_Heart3").gameObject.SetActive(false);
			break;
		case 1:
			this.transform.Find("Sprite_Life/Sprite_Heart1").gameObject.SetActive(true);
			this.transform.Find("Sprite_Life/Sprite_Heart2").gameObject.SetActive(false);
			this.transform.Find("Sprite_Life/Sprite_Heart3").gameObject.SetActive(false);
			break;
		case 2:
			this.transform.Find("Sprite_Life/Sprite_Heart1").gameObject.SetActive(true);
			this.transform.Find("Sprite_Life/Sprite_Heart2").gameObject.SetActive(true);
			this.transform.Find("Sprite_Life/Sprite_Heart3").gameObject.SetActive(false);
			break;
		case 3:
			this.transform.Find("Sprite_Life/Sprite_Heart1").gameObject.SetActive(true);
			this.transform.Find("Sprite_Life/Sprite_Heart2").gameObject.SetActive(true);
			this.transform.Find("Sprite_Life/Sprite_Heart3").gameObject.SetActive(true);
			break;
		}
	}

	public void refreshReviveNum() {
		this.transform.Find("Sprite_Life/Label_RepairNum").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.Load_joynum(2).ToString();
		// The name needs at least 11 characters, or Remove throws. Dropping three characters and
		// then seven after the first leaves the fourth character plus anything after the eleventh.
		// The _A, _B and _C suffixes in this class tag the light, shield and revive uses.
		RiseSdk.Instance.UM_use(_Car._CarModel.parent.name.Remove(0,3).Remove(1,7)+"_C",0,0);
	}

	public void refreshScore(float score) {
		_Score += score;
		// The running total stays a float, so fractional per-step gains add up. Only the display
		// is floored.
		_LabelScore.text = Mathf.FloorToInt(_Score).ToString();
	}

	public void refreshCoins(int coins) {	
		_Coins += coins;
		// Achievement checks run on every call, including the zero-coin redraw in resetHUD.
		SwitchAchevement.achievement(9);
		SwitchAchevement.achievement(36);
		SwitchAchevement.achievement(37);
		this.transform.Find("Sprite_Coins/Label_CoinsNum").GetComponent<UILabel>().text = _Coins.ToString();
	}
	
	public void Button_FogLight() {
		// Needs stock above 0 and a finished countdown (-1). It also needs the car model's local z
		// above -0.2 and no hit display showing. Otherwise the tap does nothing.
		if(Gameinfo.m_gameinfo.Load_joynum(0)>0 && _TimeCounterNum == -1) {
			if(UIEvent.m_UIevent._TargetCar.GetComponent<CarControl>()._CarModel.localPosition.z>-0.2f && !ImpactEvent.isHitShowing)
			{     
				UIEvent.m_UIevent._TargetCar.GetComponent<CarControl>().isLight = true;
				
				SwitchAchevement.achievement(2);
				SwitchAchevement.achievement(5);
				// Stock is spent before the label is reloaded, so the label shows the remaining
				// count.
				Gameinfo.m_gameinfo.Save_UseJoy(0);
				this.transform.Find("Panel_Item/Button_ItemLight/Label_ItemLight").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.Load_joynum(0).ToString();
				
				JoyEvent.m_joyevent.resetFoglight();
				RiseSdk.Instance.UM_use(_Car._CarModel.parent.name.Remove(0,3).Remove(1,7)+"_A",0,0);
			}
		}
	}
	
	public void Button_Shield() {
		// The UseShield check stops a second shield from being used while one is active.
		if(Gameinfo.m_gameinfo.Load_joynum(1)>0 && !JoyEvent.UseShield && _TimeCounterNum == -1) {
			if(UIEvent.m_UIevent._TargetCar.GetComponent<CarControl>()._CarModel.localPosition.z>-0.2f && !ImpactEvent.isHitShowing)
			{  
				SwitchAchevement.achievement(2);
				SwitchAchevement.achievement(3);
				Gameinfo.m_gameinfo.Save_UseJoy(1);
				this.transform.Find("Panel_Item/Button_ItemShield/Label_ItemShield").GetComponent<UILabel>().text = Gameinfo.m_gameinfo.Load_joynum(1).ToString();
				JoyEvent.UseShield = true;
				// Filling the bar here is only immediate feedback. refreshShield overwrites it on
				// every fixed step from the remaining shield time.
				_ProgressShield.value = 1f;
				RiseSdk.Instance.UM_use(_Car._CarModel.parent.name.Remove(0,3).Remove(1,7)+"_B",0,0);
			}
		}
	}


	public void refreshMultiplier() {
		// Redraws and replays the scale tween only when the multiplier changed. The bar thresholds
		// below match refreshSpeedLabel, so each multiplier gets its own colour.
		if(_PrevMultiplier!=_MultiplierNum) {
			_PrevMultiplier = _MultiplierNum;
			_LabelMultiplier.text = "x"+_MultiplierNum.ToString();
			_LabelMultiplier.GetComponent<TweenScale>().ResetToBeginning();
			_LabelMultiplier.GetComponent<TweenScale>().Play();
			if(_ProgressSpeed.value<=0.4f)
			{
				_ProgressSpeedSprite.color=new Color(0.25f,0.8f,1);
				_LabelMultiplier.color = new Color(0.25f,0.8f,1);
			}
			else if(_ProgressSpeed.value<=0.6f)
			{
				_ProgressSpeedSprite.color=new Color(0.5f,0.9f,0.3f);
				_LabelMultiplier.color = new Color(0.5f,0.9f,0.3f);
			}
			else if(_ProgressSpeed.value<=0.8f)
			{
				_ProgressSpeedSprite.color=new Color(1,0.9f,0.3f);
				_LabelMultiplier.color = new Color(1,0.9f,0.3f);
			}
			else if(_ProgressSpeed.value<=0.99f)
			{
				_ProgressSpeedSprite.color=new Color(1,0.3f,0.2f);
				_LabelMultiplier.color = new Color(1,0.3f,0.2f);
			}
			else if(_ProgressSpeed.value>=0.99f)
			{
				_ProgressSpeedSprite.color=new Color(0.9f,0.15f,0.35f);
				_LabelMultiplier.color = new Color(0.9f,0.15f,0.35f);
			}
		}
	}

	public void refreshSpeedLabel() {
		if(GameState.m_currentState==GameState._currentState.GameStart) {
			// When velocity is below the current minimum, the upper bound is negative and Clamp
			// returns 0, so the bar sits empty. For example, velocity 80 and minimum 100 give -20,
			// which becomes 0.
			float speed = Mathf.Clamp(_Car._CarVelocity-_Car._CurMinSpeed, 0, _Car._CarVelocity-_Car._CurMinSpeed);
			// For example, velocity 130, minimum 100 and _SpeedDelta 50 give 30 / 50 = 0.6, which
			// falls in the x2 band.
			_ProgressSpeed.value = speed/_Car._SpeedDelta;
			if(_ProgressSpeed.value<=0.4f)
			{
				_MultiplierNum = 1;
			}
			else if(_ProgressSpeed.value<=0.6f)
			{
				_MultiplierNum = 2;
			}
			else if(_ProgressSpeed.value<=0.8f)
			{
				_MultiplierNum = 3;
			}
			else if(_ProgressSpeed.value<=0.99f)
			{
				_MultiplierNum = 4;
			}
			else if(_ProgressSpeed.value>=0.99f)
			{
				_MultiplierNum = 5;
			}
			refreshMultiplier();
			float showSpeed;
			// Below the minimum, the raw velocity is scaled directly. Otherwise the current
			// level's display base is shown plus up to 50 in proportion to the bar. For example, a
			// bar of 0.6 adds 30.
			if(_Car._CarVelocity<_Car._CurMinSpeed) {
				showSpeed = _Car._CarVelocity*3.6f/2.8f;
			} else {
				showSpeed = _Car._MinSpeedForDisplay[_Car._CurSpeedLevel]+(50)*_ProgressSpeed.value;
			}
			_LabelSpeed.text = string.Empty+Mathf.Round(showSpeed);
		}
	}

	public void showTimeCounter() {
		// The call made after the last digit has shown schedules the end of the countdown one
		// second later. Calls made while the count is -1 do nothing.
		if(_TimeCounterNum==0) {
			Invoke("timeCounterOver",1f);
		}
		if(_TimeCounterNum>0) {
			_TimeCounter.SetActive(true);
			// The digit sprite is picked by the remaining count (3, 2, then 1), and the same
			// number selects the countdown sound.
			_TimeCounter.GetComponent<UISprite>().spriteName = "game_6_"+_TimeCounterNum.ToString();
			_TimeCounter.GetComponent<TweenAlpha>().ResetToBeginning();
			_TimeCounter.GetComponent<TweenAlpha>().Play();
			_TimeCounter.GetComponent<TweenScale>().ResetToBeginning();
			_TimeCounter.GetComponent<TweenScale>().Play();
			soundControl.getInstance().playOneTwoThree(_TimeCounterNum);
			_TimeCounterNum -= 1;
		}
	}

	void timeCounterOver() {
		produceAICar.getInstance().player = UIEvent.m_UIevent._TargetCar;
		produceAICar.getInstance().newCars();
		// -1 marks the countdown as finished. It is the value the item buttons test for.
		_TimeCounterNum = -1;
	}

	/// <summary>
	/// Fades each tutorial label in, holds it for three seconds, then fades it out over one second.
	/// The first label plays twice, with new text the second time. The whole run takes about 16.2
	/// seconds. The completion flag is saved only if the coroutine reaches its end.
	/// </summary>
	IEnumerator showTutorial() {
		UILabel label1 = this.transform.Find("Panel_Tutorial/Label_Tutorial1").GetComponent<UILabel>();
		UILabel label2 = this.transform.Find("Panel_Tutorial/Label_Tutorial2").GetComponent<UILabel>();
		UILabel label3 = this.transform.Find("Panel_Tutorial/Label_Tutorial3").GetComponent<UILabel>();

		label1.gameObject.SetActive(true);
		label1.GetComponent<TweenAlpha>().ResetToBeginning();
		label1.GetComponent<TweenAlpha>().Play();
		yield return new WaitForSeconds(3);
		label1.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(1);
		label1.text = "Tap to accelerate";
		yield return new WaitForSeconds(0.2f);
		label1.GetComponent<TweenAlpha>().ResetToBeginning();
		label1.GetComponent<TweenAlpha>().Play();
		yield return new WaitForSeconds(3);
		label1.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(1);
		label1.gameObject.SetActive(false);

		label2.gameObject.SetActive(true);
		label2.GetComponent<TweenAlpha>().ResetToBeginning();
		label2.GetComponent<TweenAlpha>().Play();
		yield return new WaitForSeconds(3);
		label2.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(1);
		label2.gameObject.SetActive(false);

		label3.gameObject.SetActive(true);
		label3.GetComponent<TweenAlpha>().ResetToBeginning();
		label3.GetComponent<TweenAlpha>().Play();
		yield return new WaitForSeconds(3);
		label3.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(1);
		label3.gameObject.SetActive(false);
		Gameinfo.m_gameinfo.SaveIsTutorialOver(1);
	}

	public void showRedAlert() {
		_RedAlert.SetActive(true);
	}

	public void hideRedAlert() {
		_RedAlert.SetActive(false);
	}

	public void showBarAlert(int lineID) {
		// lineID must index _BarAlert, which is 0 to 2 for the default array.
		_BarAlert[lineID].SetActive(true);
	}

	public void hideBarAlert() {
		for(int i=0; i<_BarAlert.Length; i++) {
			_BarAlert[i].SetActive(false);
		}
	}

	public void showAddScore(int lineID) {
		// Index = slot × 3 + lane. For example, lane 1 at slot 2 gives 7. Lanes 0 to 2 with slots
		// 0 to 2 need nine entries in _LabelAddScore. Cycling the slot lets back-to-back popups in
		// one lane use different labels.
		int labelIndex = _LabelAddScoreID[lineID]*3+lineID;
		_LabelAddScore[labelIndex].SetActive(true);
		_LabelAddScore[labelIndex].GetComponent<TweenAlpha>().ResetToBeginning();
		_LabelAddScore[labelIndex].GetComponent<TweenAlpha>().Play();
		_LabelAddScore[labelIndex].GetComponent<TweenPosition>().ResetToBeginning();
		_LabelAddScore[labelIndex].GetComponent<TweenPosition>().Play();
		_LabelAddScoreID[lineID]++;
		if(_LabelAddScoreID[lineID]>2) {
			_LabelAddScoreID[lineID] = 0;
		}
		// Each popup also adds a flat 10 points.
		refreshScore(10);
	}

	public void showFog() {
		_Fog.SetActive(true);
		_Fog.GetComponent<TweenAlpha>().Play();
	}

	public void clearFog() {
		// Only fades the fog out. The object stays active until hideFog.
		_Fog.GetComponent<TweenAlpha>().PlayReverse();
	}

	public void hideFog() {
		_Fog.SetActive(false);
	}

	public void speedUpAnimation() {
		// Cycles through sprites 1, 2 and 3 on successive calls.
		_SpeedUp.GetComponent<UISprite>().spriteName = "game_15_"+_SpeedUpID.ToString();
		_SpeedUp.GetComponent<TweenPosition>().ResetToBeginning();
		_SpeedUp.GetComponent<TweenPosition>().Play();
		_SpeedUpID++;
		if(_SpeedUpID>3) {
			_SpeedUpID = 1;
		}
	}

	public void showSpeedUp() {
		_SpeedUp.SetActive(true);
		_SpeedUp.GetComponent<TweenAlpha>().Play();
		speedUpAnimation();
		// The fade-out starts one second after showing. hideSpeedUp then deactivates the object
		// 1.5 seconds after that.
		Invoke("hideSpeedUp",1);
	}

	public void hideSpeedUp() {
		_SpeedUp.GetComponent<TweenAlpha>().PlayReverse();
		Invoke("hideSpeedUpStep2",1.5f);
	}

	public void hideSpeedUpStep2() {
		_SpeedUp.SetActive(false);
	}

	public void showDistance() {
		_LabelKM.GetComponent<TweenAlpha>().Play();
		_LabelKM.GetComponent<TweenPosition>().Play();
		// Shows kilometres rounded to the nearest whole number. For example, z = 2005 shows 2.
		_LabelKM.transform.Find("Label_KMNum").GetComponent<UILabel>().text = Mathf.RoundToInt(_Car.transform.position.z/1000).ToString();
		Invoke("hideDistance",2);
	}

	public void hideDistance() {
		_IsShowingDistance = false;
		_LabelKM.GetComponent<TweenAlpha>().PlayReverse();
		_LabelKM.GetComponent<TweenPosition>().PlayReverse();
	}

	public void showMagnet() {
		_ProgressMagnet.SetActive(true);
		_ProgressMagnet.GetComponent<UIProgressBar>().value = 1;
	}

	public void hideMagnet() {
		_ProgressMagnet.SetActive(false);
		_ProgressMagnet.GetComponent<UIProgressBar>().value = 0;
	}

	public void refreshMagnet() {
		// A bar at 0, as set by hideMagnet, is not polled. showMagnet sets it to 1 to start
		// polling.
		if(_ProgressMagnet.GetComponent<UIProgressBar>().value>0) {
			// Remaining magnet time is normalised over 15. When it reaches 0 or below, the bar is
			// hidden and the magnet reset. The bar's value stays at 0 or below, which ends
			// polling.
			float magnet = JoyEvent.m_joyevent.GetMagnet_time(15)/15;
			_ProgressMagnet.GetComponent<UIProgressBar>().value = magnet;
			if(_ProgressMagnet.GetComponent<UIProgressBar>().value<=0) {
				_ProgressMagnet.SetActive(false);
				JoyEvent.m_joyevent.resetMagnet();
			}
		}
	}

	public void refreshShield() {
		if(JoyEvent.UseShield) {
			// The bar tracks remaining shield time over 15. It is forced to 0 whenever no shield
			// is active.
			float shield = JoyEvent.m_joyevent.Get_ShieldTime(15)/15;
			_ProgressShield.value = shield;
		} else {
			_ProgressShield.value = 0;
		}
	}

	public void gamePause() {
		// The ad request runs even when the player is dead. Only the pause itself is skipped in
		// that state.
		RiseSdk.Instance.ShowAd("custom");
        if (GameState.m_currentState != GameState._currentState.Dead) {
            // A time scale of 0 also stops FixedUpdate, which freezes the score and all bars.
            Time.timeScale = 0;
            GameState.m_currentState = GameState._currentState.Pause;
            UIEvent.m_UIevent.UI_change();
            soundControl.getInstance().pauseAllSound();
			
            Debug.Log("OOO");
        }
	}
	public void leftOrRightHand() {
		UISprite sprite1 = this.transform.Find("Panel_Item/Button_ItemLight").GetComponent<UISprite>();
		UISprite sprite2 = this.transform.Find("Panel_Item/Button_ItemShield").GetComponent<UISprite>();
		UISprite sprite3 = this.transform.Find("Panel_Item/Button_Pause").GetComponent<UISprite>();
		UISprite sprite1pos1 = this.transform.Find("Panel_Item/Button_ItemLightPos1").GetComponent<UISprite>();
		UISprite sprite2pos1 = this.transform.Find("Panel_Item/Button_ItemShieldPos1").GetComponent<UISprite>();
		UISprite sprite3pos1 = this.transform.Find("Panel_Item/Button_PausePos1").GetComponent<UISprite>();
		UISprite sprite1pos2 = this.transform.Find("Panel_Item/Button_ItemLightPos2").GetComponent<UISprite>();
		UISprite sprite2pos2 = this.transform.Find("Panel_Item/Button_ItemShieldPos2").GetComponent<UISprite>();
		UISprite sprite3pos2 = this.transform.Find("Panel_Item/Button_PausePos2").GetComponent<UISprite>();

		// 0 selects the Pos1 layout and any other value selects Pos2. The buttons copy the anchors
		// of the matching reference widgets.
		if(Gameinfo.m_gameinfo.Load_LefthandOrRightHand()==0) {
			sprite1.leftAnchor = sprite1pos1.leftAnchor;
			sprite1.rightAnchor = sprite1pos1.rightAnchor;
			sprite2.leftAnchor = sprite2pos1.leftAnchor;
			sprite2.rightAnchor = sprite2pos1.rightAnchor;
			sprite3.leftAnchor = sprite3pos1.leftAnchor;
			sprite3.rightAnchor = sprite3pos1.rightAnchor;
		} else {
			sprite1.leftAnchor = sprite1pos2.leftAnchor;
			sprite1.rightAnchor = sprite1pos2.rightAnchor;
			sprite2.leftAnchor = sprite2pos2.leftAnchor;
			sprite2.rightAnchor = sprite2pos2.rightAnchor;
			sprite3.leftAnchor = sprite3pos2.leftAnchor;
			sprite3.rightAnchor = sprite3pos2.rightAnchor;
		}
	}
}
