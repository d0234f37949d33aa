/*
 * Spawns speed-up zones, slow-down zones and lane obstacles ahead of the player car at set
 * distances along the track. Start picks one of four seven-entry distance schedules at random.
 * While the game is in GameStart, FixedUpdate compares the player's z with each schedule entry and
 * calls newProps once per entry, guarded by a matching one-shot flag. newProps picks a prop type
 * and length, skips the spawn when too little distance remains before the tunnels value, and
 * otherwise places a prefab in a lane and tells produceAICar which lane it used. destroyAll clears
 * the flags and removes spawned props by tag, so a new run can repeat the schedule.
 */
using UnityEngine;

public class produceProps : MonoBehaviour {
	public GameObject[] speedUpPrefabs;
	public GameObject[] slowDownPrefabs;
	public GameObject[] obstaclePrefabs;
	private int[] program1;
	private int[] program2;
	private int[] program3;
	private int[] program4;
	/// <summary>
	/// Active schedule of seven z thresholds, taken from one of program1..program4; entry k pairs
	/// with the k-th one-shot flag below.
	/// </summary>
	private int[] _program;
	private int programIndex;
	public Transform player;
	public int roadNumber;//number of road between 1 and 3
	private int propsLength;
	private int tunnels;
	public bool isObstacle;
	public GameObject target;

	/// <summary>
	/// One flag per schedule entry. Each is set when its entry fires and cleared only by
	/// InitializationData.
	/// </summary>
	private bool isFirst;
	private bool isSecond;
	private bool isThird;
	private bool isFourth;
	private bool isFifth;
	private bool isSixth;
	private bool isSeventh;
	/// <summary>
	/// Holds the instance whose Start ran last, and getInstance returns it, so it is null until
	/// some Start has run.
	/// </summary>
	public static produceProps _mproduceProps;

	void Start () {
		_mproduceProps = this;
		_program = new int[8];
		program1 = new int[]{800, 3200, 5600, 8000, 10400, 12800, 15200};
		program2 = new int[]{1500, 4500, 7500, 10500, 13500, 16500, 19500};
		program3 = new int[]{2000, 4600, 7200, 9800, 12400, 15000, 17600};
		program4 = new int[]{2500, 5000, 7500, 10000, 12500, 15000, 17500};
		startGame();
	}

	void FixedUpdate () {
		if (GameState.m_currentState == GameState._currentState.GameStart) {
			detectCondition ();
		} 

	}

	/// <summary>
	/// 产生开始游戏 让产生的道具随机产生
	/// </summary>
	public void startGame(){
		// Random.Range with ints excludes the upper bound, so programIndex is 0..3 and each case
		// can be chosen.
		programIndex = Random.Range (0, 4);
		switch (programIndex) {
		case 0:
			_program = program1;
			break;
		case 1:
			_program = program2;
			break;
		case 2:
			_program = program3;
			break;
		case 3:
			_program = program4;
			break;	
		}
	}

	/// <summary>
	/// 检测到达的条件，产生不同的障碍
	/// </summary>
	void detectCondition () {
		// The player transform is read again from UIEvent on every tick, which replaces any value
		// assigned to the public field.
		player = UIEvent.m_UIevent._TargetCar;
		//设置各种条件
		//因为产生的东西都不一样 检查的时候就会不一样 而且检查是一次后面就不会检测了
		//所有才需要设置两个 first second 两个第一个对应第一个产生的。形成一一对应关系
		if (player.position.z >= _program[0] && !isFirst) {
			isFirst = true;
			newProps (_program[0]);
			return;
		}
		if (player.position.z >= _program[1] && !isSecond) {
			isSecond = true;
			newProps (_program[1]);
			return;
		}
		if (player.position.z >= _program[2] && !isThird) {
			isThird = true;
			newProps (_program[2]);
			return;
		}
		if (player.position.z >= _program[3] && !isFourth) {
			isFourth = true;
			newProps (_program[3]);
			return;
		}
		if (player.position.z >= _program[4] && !isFifth) {
			isFifth = true;
			newProps (_program[4]);
			return;
		}
		if (player.position.z >= _program[5] && !isSixth) {
			isSixth = true;
			newProps (_program[5]);
			return;
		}
		if (player.position.z >= _program[6] && !isSeventh) {
			isSeventh = true;
			newProps (_program[6]);
			return;
		}


	}

	/// <summary>
	/// 新的道具的产生
	/// </summary>
	/// <param name="num">判断产生哪个道具</param>
	void newProps (int num) {
		//单条隧道的长度
		tunnels = (RoadBoth.m_roadboth._bothTimes - 1) * 2500 + 1000;
		//道具的类型
		int propType = Random.Range (0, 3);
		//道具的长度
		int lengthIndex = Random.Range (0, 4);
		// tunnels serves as an end z for the spawn gates, e.g. _bothTimes 3 gives 2*2500+1000 =
		// 6000. propType 0..2 picks speed-up, slow-down or obstacle, and lengthIndex 0..3 picks a
		// length.
		switch (propType) {
		case 0:
			switch (lengthIndex) {
			case 0:
				propsLength = 75;
				break;
			case 1:
				propsLength = 100;
				break;
			case 2:
				propsLength = 125;
				break;
			case 3:
				propsLength = 150;
				break;
			}

			// Spawns only when the distance left before tunnels is larger than the placement
			// offset plus the prop length. For example, with propsLength 100 the car must be more
			// than 586 units short of tunnels.
			if (tunnels - player.position.z > 436 + propsLength + 50) {
				// Lane 1..3 maps to x = roadNumber*5-10, which is -5, 0 or 5, and produceAICar
				// receives the same lane number. The prop lands 80+356+50 = 486 units ahead of the
				// car.
				roadNumber = Random.Range (1, 4); 
				produceAICar.getInstance().specialLocation = roadNumber;
				// Prefab index lengthIndex matches the length case, so the prefab arrays need four
				// entries ordered from shortest to longest.
				Instantiate (speedUpPrefabs [lengthIndex], new Vector3 (roadNumber * 5 - 10, 0.1f, player.position.z+80 + 356f+50), Quaternion.Euler (0, 0, 0));
	
			}
			break;
		case 1:
			switch (lengthIndex) {
			case 0:
				propsLength = 70;
				break;
			case 1:
				propsLength = 80;
				break;
			case 2:
				propsLength = 90;
				break;
			case 3:
				propsLength = 100;
				break;
			}
			// Same gate as case 0 but with the shorter slow-down lengths, e.g. length 70 needs
			// more than 556 units left.
			if (tunnels - player.position.z > 436 + propsLength + 50) {
				roadNumber = Random.Range (1, 4); 
				produceAICar.getInstance().specialLocation = roadNumber;
				Instantiate (slowDownPrefabs [lengthIndex], new Vector3 (roadNumber * 5 - 10, 0.1f, player.position.z + 80 + 356f+50), Quaternion.Euler (0, 0, 0));
			}
			break;
		case 2:
			//障碍物预设的长度是4.5 因为就剩一条 所以差不多就剩下两百米 2/(4.5+50)=1/30 差不多 比较安全
			if (tunnels - player.position.z > 561) {
				// Obstacles use only the outer lanes. roadNumber 1 puts obstaclePrefabs[0] at x
				// -5, reports lane 1 and shows alert 0. roadNumber 2 puts obstaclePrefabs[1] at x
				// 5, reports lane 3 and shows alert 2.
				roadNumber = Random.Range (1, 3);
				if(roadNumber == 1) {produceAICar.getInstance().specialLocation = roadNumber;
				UIHUD._UIHUD.showBarAlert(0);
				isObstacle = true;
				target =  Instantiate (obstaclePrefabs [0], new Vector3 (-5, 0.1f, player.position.z + 80 + 356f+50), Quaternion.Euler (0, 0, 0));
			} else {produceAICar.getInstance().specialLocation = roadNumber+1;
				UIHUD._UIHUD.showBarAlert(2);
				isObstacle = true;
				target =  Instantiate (obstaclePrefabs [1], new Vector3 (5, 0.1f, player.position.z + 80 + 356f+50), Quaternion.Euler (0, 0, 0));
				}
			}
			break;
		}
	}

	/// <summary>
	/// 初始化下检测数据 再次游戏的时候就可以反复出现了
	/// </summary>
	public void InitializationData(){
		// Clearing the flags lets every schedule entry fire again. The active schedule is kept,
		// because startGame is not called here.
		isFirst = false;
		isSecond = false;
		isThird = false;
		isFourth = false;
		isFifth = false;
		isSixth = false;
		isSeventh = false;
	}

	public static produceProps getInstance(){
		return _mproduceProps;
	}

	/// <summary>
	/// 清除游戏中的道具 在我们游戏结束的时候使用
	/// </summary>
	public void destroyAll(){
		//初始化下
		InitializationData();
		//清除加速路障
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag ("speedUPArea");
		//清除减速路障
		GameObject[] gameObjects1 = GameObject.FindGameObjectsWithTag ("slowDownArea");
		//清除障碍物体
		GameObject[] gameObjects2 = GameObject.FindGameObjectsWithTag ("obstacleArea");
		// Props are found by tag, so each prefab must carry speedUPArea, slowDownArea or
		// obstacleArea to be removed. FindGameObjectsWithTag returns only active objects.
		for (int i = 0; i < gameObjects.Length; i++) {
			Destroy (gameObjects [i]);
		}
		for (int i = 0; i < gameObjects1.Length; i++) {
			Destroy (gameObjects1 [i]);
		}
		for (int i = 0; i < gameObjects2.Length; i++) {
			Destroy (gameObjects2 [i]);
		}
	}
}
