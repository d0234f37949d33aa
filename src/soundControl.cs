/*
 * Plays all game audio from one scene object, which other code reaches through the static
 * m_soundControl. Start adds sources to this object: looping ones for the siren, menu music,
 * carWait, carSpeedUp and both zone clips, plus a non-looping drift source. Short effects each get
 * a throw-away GameObject from PlayAudioClip, and the returned source is kept where pausing needs
 * it. allSoundTurnOff gates effects and backgroundMusicTurnOff gates menu music, both meaning "on"
 * when true, while the siren follows the POLICECAR player preference. pauseAllSound records which
 * sources it paused, so resumeAllSound restarts only those and then clears the records.
 */
using UnityEngine;
/// <summary>
/// 音效类
/// </summary>
public class soundControl : MonoBehaviour
{
	//存放声音文件的地方
	public AudioClip menu_background;
	public AudioClip carWait;
	public AudioClip carSpeedUp;
	public AudioClip policCar;						//特殊区域车音效
	public AudioClip carHurt;						//碰撞音效
	public AudioClip getCoin;						//获取金币音效
	public AudioClip carDrift;						//车漂移音效
	public AudioClip one;
	public AudioClip three;
	public AudioClip crossedCar;					//经过特殊车辆的音效
	public AudioClip speedUpArea;					//加速区域
	public AudioClip slowDownArea;					//减速区域
	public AudioClip shieldProps;					//盾牌道具
	public AudioClip foglightProps;					//车雾灯道具
	public AudioClip magnetProps;					//磁铁道具

	//声明声音播放器
	private AudioSource PoliceCarSource;			//警车
	private AudioSource menuBackgroundSource;
	private AudioSource carWaitSource;
	private AudioSource carSpeedUpSource;
	private AudioSource carHurtSource;
	private AudioSource getOilSource;
	private AudioSource systemSpeedupSource;
	private AudioSource carDriftSource;
	private AudioSource speedUPAreaSource;			//加速区域
	private AudioSource slowDownAreaSource;			//减速区域
	private AudioSource shieldPropsSource;			//盾牌道具
	private AudioSource foglightPropsSource;		//车雾灯道具
	private AudioSource magnetPropsSource;			//磁铁道具

	//存储各个音效开启的参数
	public bool backgroundMusicTurnOff = true;
	/// <summary>
	/// True means effects are on. The effect play methods check it, but playGetCoinSound and
	/// playPoliceCarSound do not.
	/// </summary>
	public bool allSoundTurnOff = true;
	public bool isDriftMusic = false;			
	//m_soundControl在被销毁后会将其设置为null,当销毁第二次销毁后 m_soundControl仍为null 
	//如果不用static修饰 第二次会去创建第二个soundControl m_soundControl的数据会变成最新的那个由于销毁了 所以第一个声音就在电脑中找不到
	public static soundControl m_soundControl;

	/// <summary>
	/// Each flag is set by pauseAllSound only for a source it actually paused, then read and
	/// cleared by resumeAllSound.
	/// </summary>
	private bool isCarSpeedUpSourcePause = false;
	private bool isCarWaitSourcePause = false;
	private bool isCarDriftSourcePause = false;
	private bool isSpeedUPAreaSourcePause = false;
	private bool isSlowDownAreaSourcePause = false;
	private bool isCarHurtSourcePause = false;
	private bool isShieldPropsSourcePause = false;
	private bool isFoglightPropsSourcePause = false;
	private bool isMagnetPropsSourcePause = false;
	private bool isPoliceCarSourcePause = false;
	//初始化声音控制器
	void Start ()
	{
		//将此控制器指向自己
		m_soundControl = this;
		// Start must run before the other methods, because most of them use these sources without
		// a null check.
		PoliceCarSource = gameObject.AddComponent<AudioSource>();
		PoliceCarSource.clip = policCar;
		PoliceCarSource.volume = 0.5f;
		PoliceCarSource.loop = true;

		menuBackgroundSource = gameObject.AddComponent<AudioSource>();
		menuBackgroundSource.clip = menu_background;
		menuBackgroundSource.volume = 0.5f;
		menuBackgroundSource.loop = true;

		carWaitSource = gameObject.AddComponent<AudioSource>();
		carWaitSource.clip = carWait;
		carWaitSource.volume = 0.8f;
		carWaitSource.loop = true;

		carSpeedUpSource = gameObject.AddComponent<AudioSource>();		//挂载控件
		carSpeedUpSource.clip = carSpeedUp;								//添加音乐音效文件
		carSpeedUpSource.loop = true;									//循环播放
		carSpeedUpSource.volume = 0.4f;									//改变音效大小

		// This source does not loop, so it stops after one pass of the clip, and FixedUpdate then
		// clears isDriftMusic.
		carDriftSource = gameObject.AddComponent<AudioSource>();		
		carDriftSource.clip = carDrift;								
		carDriftSource.volume = 0.5f;									

		speedUPAreaSource = gameObject.AddComponent<AudioSource>();		
		speedUPAreaSource.clip = speedUpArea;							
		speedUPAreaSource.loop = true;		

		slowDownAreaSource = gameObject.AddComponent<AudioSource>();		
		slowDownAreaSource.clip = slowDownArea;							
		slowDownAreaSource.loop = true;
	}

	void FixedUpdate(){
		//判断是否是漂移音效
		if (!carDriftSource.isPlaying) {
			isDriftMusic = false;
		}
	}

	/// <summary>
	/// 返回该类的实例
	/// </summary>
	/// <returns>The instance.</returns>
	public static soundControl getInstance(){
		return m_soundControl;
	}
	
	/// <summary>
	/// 播放特殊车辆将要到来时警笛的声音
	/// </summary>
	public void playPoliceCarSound(){
		// A missing key plays the siren and a stored 0 stops it. Any other value plays it and
		// rewrites the key as 1.
		if (!PlayerPrefs.HasKey ("POLICECAR")) {
			PoliceCarSource.Play ();
		} else {
			if (PlayerPrefs.GetInt ("POLICECAR") == 0) {
				PoliceCarSource.Stop ();
			} else {
				PoliceCarSource.Play ();
				PlayerPrefs.SetInt ("POLICECAR", 1);
			}
		}
	}

	/// <summary>
	/// 通过界面按钮 来开关音乐 这个方法是在主界面附属的脚本添加的
	/// </summary>
	public void PlayOrClosePoliceCarBybtn(){
		// A missing key means the siren is on, as in playPoliceCarSound, so the first press turns it off.
		if (PlayerPrefs.GetInt ("POLICECAR", 1) == 1) {
			PoliceCarSource.Stop ();
			PlayerPrefs.SetInt ("POLICECAR", 0);
		} else {
			PoliceCarSource.Play ();
			PlayerPrefs.SetInt ("POLICECAR", 1);
		}
	}

	/// <summary>
	/// 关闭特殊车辆警笛声音，结束游戏停止播放所有声音时会用到
	/// </summary>
	public void closePoliceCarSound(){
		PoliceCarSource.Stop ();
	}

	/// <summary>
	/// 播放经过特殊车辆的音效
	/// </summary>
	public void playCrossedCarSound(){
		if (allSoundTurnOff) {
			PlayAudioClip (crossedCar, Vector3.zero, 0.6f);
		}
	}

	/// <summary>
	/// 播放经过加速区域的音效
	/// </summary>
	public void playSpeedUpArea(){
		// The isPlaying check stops repeated calls from restarting the loop from its start while
		// the car stays in the zone.
		if (allSoundTurnOff && !speedUPAreaSource.isPlaying) {
			speedUPAreaSource.Play ();
		}
	}

	/// <summary>
	/// 关闭加速区域的音效，当离开区域的时候将会用到
	/// </summary>
	public void closedSpeedUpArea(){
		if (speedUPAreaSource.isPlaying) {
			speedUPAreaSource.Stop ();
		}
	}

	/// <summary>
	/// 播放经过减速区域的音效
	/// </summary>
	public void playSlowDownArea(){
		if (allSoundTurnOff && !slowDownAreaSource.isPlaying) {
			slowDownAreaSource.Play ();
		}
	}

	/// <summary>
	/// 关闭减速区域的音效，当离开区域的时候将会用到
	/// </summary>
	public void closedSlowDownArea(){
		if (slowDownAreaSource.isPlaying) {
			slowDownAreaSource.Stop ();
		}
	}

	/// <summary>
	/// 播放盾牌道具音效
	/// </summary>
	public void playShieldProps(){
		if (allSoundTurnOff) {
			// The returned source is kept so pauseAllSound and closedAllSound can reach this
			// one-shot while it exists.
			shieldPropsSource = PlayAudioClip (shieldProps, Vector3.zero, 1f);
		}
	}

	/// <summary>
	/// 播放车雾灯道具的音效
	/// </summary>
	public void playFogLightProps(){
		if (allSoundTurnOff) {
			foglightPropsSource = PlayAudioClip (foglightProps, Vector3.zero, 1f);
		}
	}

	/// <summary>
	/// 播放磁石道具的音效
	/// </summary>
	public void playMagnetProps(){
		if (allSoundTurnOff) {
			magnetPropsSource = PlayAudioClip (magnetProps, Vector3.zero, 1f);
		}
	}
	


	/// <summary>
	/// 播放受到撞击时的音效	
	/// </summary>
	public void playCarHurtSound(){
		if (allSoundTurnOff) {
			carHurtSource = PlayAudioClip (carHurt, new Vector3 (0f, 0f, 0f), 1f);
		}
	}

	/// <summary>
	/// 播放车漂移的音效
	/// </summary>
	public void playCarDriftSound(){
		if (allSoundTurnOff && !carDriftSource.isPlaying) {
			carDriftSource.Play ();
		}
	}

	/// <summary>
	/// 播放获取金币的音效
	/// </summary>
	public void playGetCoinSound(){
		// Plays even when allSoundTurnOff is false. Its source is not kept, so pausing does not
		// affect it.
		PlayAudioClip (getCoin, new Vector3 (0f, 0f, 0f), 0.25f);
	}


	/// <summary>
	/// 播放主菜单背景音乐
	/// </summary>
	public void playMenuBackgroundSound(){
		if (!menuBackgroundSource.isPlaying && backgroundMusicTurnOff) {
			menuBackgroundSource.Play ();
		}
	}

	/// <summary>
	/// 播放车开动之前的音效。车停止不动时的音效
	/// </summary>
	private void playCarWaitSound(){
		// Plays only in GameStart, so calls made outside that state have no effect.
		if (!carWaitSource.isPlaying && allSoundTurnOff && GameState.m_currentState == GameState._currentState.GameStart) {
			carWaitSource.Play ();
		}
	}
	/// <summary>
	/// 关闭车的等待音效，当游戏结束或者车开动时会用到
	/// </summary>
	public void closedCarWaitSound(){
		if (carWaitSource.isPlaying) {
			carWaitSource.Stop ();
		}
	}

	/// <summary>
	/// 播放车开动之后的音效。车疾驰时的音效
	/// </summary>
	private void playCarSpeedUpSound(){
		if (!carSpeedUpSource.isPlaying && allSoundTurnOff && GameState.m_currentState == GameState._currentState.GameStart) {
			carSpeedUpSource.Play ();
		}
	}

	/// <summary>
	/// 关闭车的开动之后的音效，当游戏结束或者车停止时会用到
	/// </summary>
	public void closedCarSpeedUpSound(){
		if (carSpeedUpSource.isPlaying) {
			carSpeedUpSource.Stop ();
		}
	}

	/// <summary>
	/// 暂停所有的声音，当游戏暂停的时候会用到
	/// </summary>
	public void pauseAllSound(){
		// Unity's bool test on a source is false before a one-shot has been created and after
		// PlayAudioClip's timed Destroy has removed it, so each check skips those cases.
		if (carSpeedUpSource && carSpeedUpSource.isPlaying) {
			carSpeedUpSource.Pause ();
			isCarSpeedUpSourcePause = true;
		}
		if (carWaitSource && carWaitSource.isPlaying) {
			carWaitSource.Pause ();
			isCarWaitSourcePause = true;
		}

		if (carDriftSource && carDriftSource.isPlaying) {
			carDriftSource.Pause ();
			isCarDriftSourcePause = true;
		}

		if (speedUPAreaSource && speedUPAreaSource.isPlaying) {
			speedUPAreaSource.Pause ();
			isSpeedUPAreaSourcePause = true;
		}
		if (slowDownAreaSource && slowDownAreaSource.isPlaying) {
			slowDownAreaSource.Pause ();
			isSlowDownAreaSourcePause = true;
		}
		if (carHurtSource && carHurtSource.isPlaying) {
			carHurtSource.Pause ();
			isCarHurtSourcePause = true;
		}

		if (shieldPropsSource && shieldPropsSource.isPlaying) {
			shieldPropsSource.Pause ();
			isShieldPropsSourcePause = true;
		}
		if (foglightPropsSource && foglightPropsSource.isPlaying) {
			foglightPropsSource.Pause ();
			isFoglightPropsSourcePause = true;
		}
		if (magnetPropsSource && magnetPropsSource.isPlaying) {
			magnetPropsSource.Pause ();
			isMagnetPropsSourcePause = true;
		}

		if (PoliceCarSource && PoliceCarSource.isPlaying) {
			PoliceCarSource.Pause ();
			isPoliceCarSourcePause = true;
		}

	}

	/// <summary>
	/// 关闭所有的声音，当游戏结束的时候会用到
	/// </summary>
	public void closedAllSound(){
		// The first five sources are used without a null check, so Start must have run. The siren
		// and carHurt are not touched here; closePoliceCarSound stops the siren.
		if (carSpeedUpSource.isPlaying) {
			carSpeedUpSource.Stop ();
		}
		if (carWaitSource.isPlaying) {
			carWaitSource.Stop ();
		}
		if (carDriftSource.isPlaying) {
			carDriftSource.Stop ();
		}

		if (speedUPAreaSource.isPlaying) {
			speedUPAreaSource.Stop ();
		}
		if (slowDownAreaSource.isPlaying) {
			slowDownAreaSource.Stop ();
		}

		if (shieldPropsSource && shieldPropsSource.isPlaying) {
			shieldPropsSource.Stop ();
		}
		if (foglightPropsSource && foglightPropsSource.isPlaying) {
			foglightPropsSource.Stop ();
		}
		if (magnetPropsSource && magnetPropsSource.isPlaying) {
			magnetPropsSource.Stop ();
		}
	}

	/// <summary>
	/// 继续播放所有的声音，当游戏继续之前暂停的音乐的时候会用到
	/// </summary>
	public void resumeAllSound(){
		// Nothing resumes while effects are disabled. The siren comes back only if the pause caught
		// it and the stored preference (on when missing) still wants it.
		if (allSoundTurnOff) {
			if (isCarSpeedUpSourcePause) {
				carSpeedUpSource.Play ();
			}
			if (isCarWaitSourcePause) {
				carWaitSource.Play ();
			}

			if (isCarDriftSourcePause) {
				carDriftSource.Play ();
			}
			if (isSpeedUPAreaSourcePause) {
				speedUPAreaSource.Play ();
			}

			if (isSlowDownAreaSourcePause) {
				slowDownAreaSource.Play ();
			}
			if (isCarHurtSourcePause) {
				carHurtSource.Play ();
			}

			if (isShieldPropsSourcePause) {
				shieldPropsSource.Play ();
			}
			if (isFoglightPropsSourcePause) {
				foglightPropsSource.Play ();
			}
			if (isMagnetPropsSourcePause) {
				magnetPropsSource.Play ();
			}
			if (PoliceCarSource && isPoliceCarSourcePause && PlayerPrefs.GetInt ("POLICECAR", 1) == 1) {
				PoliceCarSource.Play ();
			}
		}
		// The flags clear even when effects are off, so a later resume cannot restart sources that
		// were paused before this call.
		isCarSpeedUpSourcePause = isCarWaitSourcePause = isCarDriftSourcePause = isSpeedUPAreaSourcePause = isSlowDownAreaSourcePause = false;
		isCarHurtSourcePause = isShieldPropsSourcePause = isFoglightPropsSourcePause = isMagnetPropsSourcePause = isPoliceCarSourcePause = false;
	}

	/// <summary>
	/// 当屏幕被点击的时候调用，关闭车的等待音效，添加车的启动音效
	/// </summary>
	public void screenClick(){
		// Stops the carWait loop first and then starts carSpeedUp. The second step still needs
		// effects on and GameStart; screenNormal does the reverse.
		closedCarWaitSound ();
		playCarSpeedUpSound ();
	}

	/// <summary>
	/// 当屏幕不被点击的时候调用，关闭车的启动音效，添加车的等待音效
	/// </summary>
	public void screenNormal(){
		closedCarSpeedUpSound ();
		playCarWaitSound ();
	}



	/// <summary>
	/// 播放声音的方法
	/// </summary>
	/// <returns>The audio clip.</returns>
	/// <param name="clip">Clip.</param>
	/// <param name="position">声音播放的位置</param>
	private AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume)
	{   
		//创建一个游戏对象
		GameObject oneShotAudio = new GameObject ("One shot audio");
		//把我们游戏对象的位置设置为声音播放的位置
		oneShotAudio.transform.position = position;
		//给游戏对象添加声音组件 同时设置声音播放的属性
		AudioSource audioSource = oneShotAudio.AddComponent<AudioSource> ();
		// clip must be assigned, because clip.length sets the destroy delay. For example, a 1.5 s
		// clip removes the object and its source 1.5 s later, and after that the returned
		// reference tests false.
		audioSource.clip = clip;
		audioSource.volume = volume;
		//播放该声音
		audioSource.Play ();
		//停止后销毁该对象
		Destroy (oneShotAudio, clip.length);
		//返回声音播放器 暂停和继续所有声音时会用到
		return audioSource;
	}

	/// <summary>
	/// 当单击button背景音乐的时候会调用 控制背景音乐的开启与关闭
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void setMenuBackgroundSoundTurnOff(bool flag){
		// Setting true plays the menu music at once; false pauses it.
		backgroundMusicTurnOff = flag;
		controlMenubackgroundSound ();
	}

	/// <summary>
	/// 关闭主菜单背景音乐的方法
	/// </summary>
	public void closedMenuBackgroundSound(){
		if (menuBackgroundSource.isPlaying) {
			menuBackgroundSource.Stop ();
		}
	}

	/// <summary>
	/// 当单击Main界面的开启音效界面时调用
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void setAllSoundTurnOff(bool flag){
		// Turning effects on tries to start the carWait loop, which still needs GameStart. Turning
		// them off stops nothing already playing and only blocks later play calls.
		allSoundTurnOff = flag;
		playCarWaitSound ();
	}

	/// <summary>
	/// 控制背景音乐方法
	/// </summary>
	private void controlMenubackgroundSound(){
		if (backgroundMusicTurnOff) {
			menuBackgroundSource.Play ();
		} else {
			menuBackgroundSource.Pause ();
		}
	}
	/// <summary>
	/// 播放计数音效
	/// </summary>
	/// <param name="num">Number.</param>
	public void playOneTwoThree(int num){
		if (allSoundTurnOff) {
			// Values 1, 2 and 3 play the one clip, 4 plays three, and any other value plays
			// nothing.
			switch (num) {
			case 1:
				PlayAudioClip (one, Vector3.zero, 1f);
				break;
			case 2:
				PlayAudioClip (one, Vector3.zero, 1f);
				break;
			case 3:
				PlayAudioClip (one, Vector3.zero, 1f);
				break;
			case 4:
				PlayAudioClip (three, Vector3.zero, 1f);
				break;
			}
		}
	}
}
