using UnityEngine;

/// <summary>
/// Puts groups of AI cars ahead of the player, in the lanes x -5, 0 and 5, followed by an area
/// tile whose entering brings the next group.
/// </summary>
public class produceAICar : MonoBehaviour {

	public static produceAICar _mproduceAICar;
	public Transform player;
	//道具占用的车道 1..3，0 代表没有
	public int specialLocation;
	public GameObject[] aiCarPrefabs;
	public GameObject areaPrefab;
	//第一辆车离主角的距离，同组车辆的间距
	public float distance = 200;
	public float carSpace = 60;
	public float aiSpeed = 30;
	private int carNumber = 2;

	void Awake () {
		_mproduceAICar = this;
	}

	public static produceAICar getInstance(){
		return _mproduceAICar;
	}

	//每组车辆数量随等级增加
	public void setModeLevel (int level){
		carNumber = level + 1;
	}

	public void newCars (){
		float z = player.position.z + distance;
		for (int i = 0; i < carNumber; i++){
			int lane = Random.Range(1, 4);
			if (lane == specialLocation){
				lane = lane % 3 + 1;
			}
			GameObject car = Instantiate(aiCarPrefabs[Random.Range(0, aiCarPrefabs.Length)], new Vector3(lane * 5 - 10, 0, z + i * carSpace), Quaternion.identity);
			car.GetComponent<Rigidbody>().velocity = Vector3.forward * aiSpeed;
		}
		Instantiate(areaPrefab, new Vector3(0, 0, z + carNumber * carSpace), Quaternion.identity);
		// 播放音效
		if(Gameinfo.m_gameinfo.Load_SwitchSound()==0)
		{
			soundControl.getInstance().playCrossedCarSound();
		}
	}

	public void destroyAll (){
		foreach (GameObject car in GameObject.FindGameObjectsWithTag("AI")){
			Destroy(car);
		}
		foreach (GameObject area in GameObject.FindGameObjectsWithTag("area")){
			Destroy(area);
		}
	}
}
