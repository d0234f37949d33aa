using UnityEngine;

/// <summary>
/// Drives the rider's car in GameStart once the countdown is over: holding the screen speeds it up
/// toward _CurMinSpeed + _SpeedDelta, letting go brings it back to _CurMinSpeed, and the
/// horizontal axis steers it within the road.
/// </summary>
public class CarControl : MonoBehaviour {

	public float _CarVelocity;
	public float _CurMinSpeed;
	public float _SpeedDelta = 40;
	//每个速度等级显示的最低速度（km/h）
	public float[] _MinSpeedForDisplay = new float[]{ 100, 120, 140, 160, 180 };
	public int _CurSpeedLevel;
	//每升一级需要的距离
	public float _LevelDistance = 5000;
	public float _Acceleration = 20;
	public float _SideSpeed = 10;
	//道路半宽，车道在 x -5, 0, 5
	public float _RoadHalfWidth = 6;
	public int _CarLife = 3;
	public Transform _CarModel;
	public bool isLight;
	public bool isLeft;
	public bool isRight;
	public GameObject shadow;
	public string _CarName;

	private Vector3 _StartPosition;
	private bool isSuperAcceleration;
	private bool isSuperDeceleration;

	void Awake () {
		_StartPosition = transform.position;
	}

	void FixedUpdate () {
		// After a revive the lives come back and the race goes on.
		if (GameState.m_currentState == GameState._currentState.GameRestart){
			_CarLife = 3;
			shadow.SetActive(true);
			UIHUD._UIHUD.refreshLifeIcon();
			GameState.m_currentState = GameState._currentState.GameStart;
		}
		// -1 means the start countdown has finished.
		if (GameState.m_currentState != GameState._currentState.GameStart || UIHUD._UIHUD._TimeCounterNum != -1){
			return;
		}
		float topSpeed = _CurMinSpeed + _SpeedDelta;
		if (isSuperAcceleration){
			_CarVelocity = Mathf.MoveTowards(_CarVelocity, topSpeed * 1.5f, _Acceleration * 2 * Time.deltaTime);
		} else if (isSuperDeceleration){
			_CarVelocity = Mathf.MoveTowards(_CarVelocity, _CurMinSpeed * 0.5f, _Acceleration * 2 * Time.deltaTime);
		} else if (Input.GetMouseButton(0)){
			soundControl.getInstance().screenClick();
			_CarVelocity = Mathf.MoveTowards(_CarVelocity, topSpeed, _Acceleration * Time.deltaTime);
		} else {
			soundControl.getInstance().screenNormal();
			_CarVelocity = Mathf.MoveTowards(_CarVelocity, _CurMinSpeed, _Acceleration * Time.deltaTime);
		}

		float horizontal = Input.GetAxis("Horizontal");
		if (horizontal != 0 && !isLeft && !isRight && Gameinfo.m_gameinfo.Load_SwitchSound() == 0){
			soundControl.getInstance().playCarDriftSound();
		}
		isLeft = horizontal < 0;
		isRight = horizontal > 0;
		Vector3 pos = transform.position;
		pos.x = Mathf.Clamp(pos.x + horizontal * _SideSpeed * Time.deltaTime, -_RoadHalfWidth, _RoadHalfWidth);
		pos.z += _CarVelocity * Time.deltaTime;
		transform.position = pos;

		int level = Mathf.Min((int)(pos.z / _LevelDistance), _MinSpeedForDisplay.Length - 1);
		if (level != _CurSpeedLevel){
			setSpeedLevel(level);
		}
	}

	// The minimum speed is the level's displayed speed, shown by UIHUD as velocity*3.6/2.8.
	void setSpeedLevel (int level){
		_CurSpeedLevel = level;
		_CurMinSpeed = _MinSpeedForDisplay[level] * 2.8f / 3.6f;
		produceAICar.getInstance().setModeLevel(level + 1);
	}

	/// <summary>
	/// Back to the start for a new race: full lives, no speed, held in place with its shadow shown.
	/// </summary>
	public void resetCar (){
		transform.position = _StartPosition;
		_CarLife = 3;
		_CarVelocity = 0;
		isLight = false;
		isSuperAcceleration = false;
		isSuperDeceleration = false;
		setSpeedLevel(0);
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().useGravity = false;
		shadow.SetActive(true);
	}

	public void setIsSuperAcceleration (bool isSuper){
		isSuperAcceleration = isSuper;
	}

	public void setIsSuperDeceleration (bool isSuper){
		isSuperDeceleration = isSuper;
	}
}
