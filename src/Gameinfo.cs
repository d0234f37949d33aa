/*
 * Saves and loads the player's money, items, cars, records and settings under fixed PlayerPrefs
 * keys; an unwritten int key reads as 0, which is each value's starting state. Awake publishes the
 * instance and then loads the achievement flags. The title and gold arrays run in parallel, 40
 * entries each, matching achievement_IsSuccess.
 */
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs: money, items, bought cars, records, settings and
/// the achievement table. The single instance is published through m_gameinfo in Awake.
/// </summary>
public class Gameinfo : MonoBehaviour {

	/// <summary>
	/// Null until Awake has run, so any caller has to wait for the first step.
	/// </summary>
	public static Gameinfo m_gameinfo;
	//复活次数（本局）
	[HideInInspector]
	public int rebirthCount;
	//成就是否达成，1代表已解锁，0代表未解锁
	[HideInInspector]
	public int[] achievement_IsSuccess = new int[40];
	//成就名称
	public string[] achievement_title = new string[]{
		"First game", "Grand slam", "First purchase", "for safety [0/10]", "Sleep without any anxiety [0/50]",
		"I can see it[0/5]", "see anything[0/20]", "Near death", "Second life", "Coin collector",
		"New at work", "First-class citizen", "Rule the road", "Road rage 500 km/h", "Mileage 1000 km",
		"Mileage 10000 km", "Mileage 50000 km", "No winter, no summer", "Heedless of the seasons", "Road rage 1000 km/h",
		"Slow lane", "Dimension hopper", "What on earth", "Journey's end", "Unskippable injury",
		"oh,boy![0/10000]", "Play 10 min", "play!![0/120]", "Ultimate truth", "Own car 6",
		"Own car 5", "Own car 4", "Own car 3", "Own car 2", "Own car 1",
		"Collector", "Earn 5000", "Earn 10000", "Spend 5000", "Spend 100000"
	};
	//成就奖励金币
	public string[] achievement_gold = new string[]{
		"100", "2000", "200", "300", "500", "300", "500", "200", "300", "200",
		"100", "200", "300", "500", "300", "1000", "3000", "300", "1000", "800",
		"300", "500", "1000", "2000", "500", "3000", "300", "2000", "1000", "500",
		"500", "500", "500", "500", "500", "3000", "500", "1000", "500", "3000"
	};

	void Awake () {
		m_gameinfo = this;
		SwitchAchevement.LoadAchievementSuccess();
	}

	//金币
	public void SaveMoney (int num){
		// Adds to the stored total, so a negative num spends: 500 stored and SaveMoney(-200)
		// leaves 300.
		PlayerPrefs.SetInt("MoneyDate", LoadMoney() + num);
	}

	public int LoadMoney (){
		return PlayerPrefs.GetInt("MoneyDate");
	}

	public int LoadExpenseMoney (){
		return PlayerPrefs.GetInt("ExpenseMoney");
	}

	//道具：0 雾灯，1 护盾，2 复活
	public void Save_BuyJoy (int joy, int price){
		// One purchase takes the price from the money, adds it to the spending total and adds one
		// to the item's count.
		SaveMoney(-price);
		PlayerPrefs.SetInt("ExpenseMoney", LoadExpenseMoney() + price);
		PlayerPrefs.SetInt("Joy" + joy, Load_joynum(joy) + 1);
	}

	public void Save_UseJoy (int joy){
		PlayerPrefs.SetInt("Joy" + joy, Load_joynum(joy) - 1);
	}

	public int Load_joynum (int joy){
		return PlayerPrefs.GetInt("Joy" + joy);
	}

	//车辆，1代表已购买
	public int LoadBuycar (int car){
		return PlayerPrefs.GetInt("Buycar" + car);
	}

	//单局最高分
	public void SaveScore_onematch (int score){
		// Overwrites whatever is stored, with no comparison here.
		PlayerPrefs.SetInt("BestScore", score);
	}

	public int LoadScore_onematch (){
		return PlayerPrefs.GetInt("BestScore");
	}

	//最远距离
	public void Savedistance (float distance){
		// Stored as an int, so 4999.7 is saved as 4999.
		if(distance > LoadMaxDistance())
		{
			PlayerPrefs.SetInt("MaxDistance", (int)distance);
		}
	}

	public int LoadMaxDistance (){
		return PlayerPrefs.GetInt("MaxDistance");
	}

	/// <summary>
	/// Keeps the ten best scores, highest first, each with the car it was driven with.
	/// </summary>
	public void Save_GameRanks (int score, string carName){
		// Inserts by carrying the displaced entry down. With 900 and 500 stored, saving 700 leaves
		// slot 0 alone, puts 700 in slot 1 and carries 500 into empty slot 2, where it stops. A
		// tie is not greater, so the new score goes below it, and an entry carried past slot 9 is
		// dropped.
		for(int i=0;i<10;i++)
		{
			if(!PlayerPrefs.HasKey("RankScore"+i) || score > PlayerPrefs.GetInt("RankScore"+i))
			{
				int oldScore = PlayerPrefs.GetInt("RankScore"+i);
				string oldCar = PlayerPrefs.GetString("RankCar"+i);
				bool hadOld = PlayerPrefs.HasKey("RankScore"+i);
				PlayerPrefs.SetInt("RankScore"+i, score);
				PlayerPrefs.SetString("RankCar"+i, carName);
				if(!hadOld)
				{
					return;
				}
				score = oldScore;
				carName = oldCar;
			}
		}
	}

	//声音开关，0代表开启
	public void Save_SwitchSound (int num){
		PlayerPrefs.SetInt("SwitchSound", num);
	}

	public int Load_SwitchSound (){
		return PlayerPrefs.GetInt("SwitchSound");
	}

	//左右手操作
	public int Load_LefthandOrRightHand (){
		return PlayerPrefs.GetInt("LeftOrRightHand");
	}

	//新手教程
	public void SaveIsTutorialOver (int num){
		PlayerPrefs.SetInt("IsTutorialOver", num);
	}

	public int LoadIsTutorialOver (){
		return PlayerPrefs.GetInt("IsTutorialOver");
	}
}
