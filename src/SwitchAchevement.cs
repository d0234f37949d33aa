/*
 * Grants achievements by id. Each branch checks a per-id flag stored in PlayerPrefs under
 * "mission" plus the id. When its condition holds, it sets that flag to 1, queues the id on
 * UIAchievement._UIAchievement for display, and passes the id's reward, parsed from
 * Gameinfo.m_gameinfo.achievement_gold, to SaveMoney. Progress-style ids also keep a counter or
 * read a Gameinfo total, and write a "[current/target]" title into achievement_title and into a
 * "missionNtext" key. LoadAchievementSuccess copies the stored flags and progress titles back into
 * Gameinfo at load, and some branches of the float overload rely on that copy rather than on
 * PlayerPrefs.
 */
using UnityEngine;
/// <summary>
/// 成就配置表
/// 成就要，实现成功，记录成功，重置，弹出提示，发カ、金币
/// </summary>
public class SwitchAchevement : MonoBehaviour {

	/// <summary>
	/// Counts calls with id 9 in this session only. It is never written to PlayerPrefs, so progress
	/// toward 100 starts over on restart, and ResetAchievementData zeroes it.
	/// </summary>
	private static int golds = 0;
	private static float mission17time = 0f;
	///<summary>
	///达成的成就的代号
	///</summary>
	public static void achievement(int num)
	{
		// Ids 14 to 18, 21 to 23, 26 and 27 have no case here, so this overload does nothing for
		// them; they are handled by the overload that takes a value.
		switch(num)
		{
		case 0://第一次游戏
			// Cases 0 to 2 also set the in-memory achievement_IsSuccess entry, so the flag takes
			// effect without waiting for LoadAchievementSuccess; the other branches of this
			// overload only write PlayerPrefs.
			if(PlayerPrefs.GetInt("mission0")==0/*第一次打开*/)
			{
				//存储成就
				PlayerPrefs.SetInt("mission"+num,1);
				//赋值，通知
				Gameinfo.m_gameinfo.achievement_IsSuccess[0] = 1;
				UIAchievement._UIAchievement.pushAchievementToList(num);
				//使用数组
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			else//不是第一次打开，直接中断
			{
				return;
			}
			break;

		case 1: //商城购车大满贯
			if(PlayerPrefs.GetInt("mission1") == 0)
			{
				PlayerPrefs.SetInt("mission"+num,1);
				Gameinfo.m_gameinfo.achievement_IsSuccess[1] = 1;
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			else
			{
				return;//已经成功，直接跳出
			}
			break;
		case 2://首次购买车辆
			if(PlayerPrefs.GetInt("mission2") == 0)
			{
				PlayerPrefs.SetInt("mission"+num,1);
				Gameinfo.m_gameinfo.achievement_IsSuccess[2] = 1;
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			else
			{
				return;//已经成功，直接跳出
			}
			break;
		case 3://安息使用护盾次数
			if(PlayerPrefs.GetInt("mission3") == 0)
			{
				// Number of shield uses so far, read from its own PlayerPrefs key and raised by
				// one on each call.
				int mshield = PlayerPrefs.GetInt("Use the  shields 10 times");
				mshield++;
				// Exact match, so the tenth call awards it; the count is stored only on the calls
				// before that, while the title below still uses the local value and reads 10/10.
				if(mshield == 10)
				{
					PlayerPrefs.SetInt("mission3",1);
					UIAchievement._UIAchievement.pushAchievementToList(num);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
				}
				else
				{
					PlayerPrefs.SetInt("Use the  shields 10 times" , mshield);
				}
					// The title and its saved copy are rewritten on every call until the flag is
					// set, e.g. the fourth use gives "for safety [4/10]".
					Gameinfo.m_gameinfo.achievement_title[3] = "for safety ["+mshield.ToString()+"/10]";
				PlayerPrefs.SetString("mission3text" , "for safety ["+mshield.ToString()+"/10]");
			}
			break;
		case 4://无忧无虑睡觉
			if(PlayerPrefs.GetInt("mission4") == 0)
			{
				// Progress comes from Load_joynum(1) rather than a local counter, and it must
				// equal 50 exactly on some call for the award to happen.
				int shieldnum = Gameinfo.m_gameinfo.Load_joynum(1);
				if(shieldnum == 50)
				{
					PlayerPrefs.SetInt("mission4",1);
					UIAchievement._UIAchievement.pushAchievementToList(num);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
				}
				Gameinfo.m_gameinfo.achievement_title[4] = "Sleep without any anxiety ["+shieldnum.ToString()+"/50]";
				PlayerPrefs.SetString("mission4text" , "Sleep without any anxiety ["+shieldnum.ToString()+"/50]");
			}

			break;
		case 5://雾天开灯
			if(PlayerPrefs.GetInt("mission5") == 0)
			{
				int lamps = PlayerPrefs.GetInt("Use the fog lamps 5 times");
				lamps++;
				// Unlike case 3 this uses >=, and the count is stored on every call, including the
				// one that awards it.
				if(lamps >= 5)
				{
					PlayerPrefs.SetInt("mission5",1);
					UIAchievement._UIAchievement.pushAchievementToList(num);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
				}
				PlayerPrefs.SetInt("Use the fog lamps 5 times" , lamps);

				Gameinfo.m_gameinfo.achievement_title[5] = "I can see it["+lamps.ToString()+"/5]";
				PlayerPrefs.SetString("mission5text" , "I can see it["+lamps.ToString()+"/5]");
			}
			break;
		case 6://见到危险
			if(PlayerPrefs.GetInt("mission6") == 0)
			{
				// Same pattern as case 4, but using Load_joynum(0) with an exact target of 20.
				int joynumber = Gameinfo.m_gameinfo.Load_joynum(0);
				if(joynumber == 20)
				{
					PlayerPrefs.SetInt("mission6",1);
					UIAchievement._UIAchievement.pushAchievementToList(num);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
				}
				Gameinfo.m_gameinfo.achievement_title[6] = "see anything["+joynumber.ToString()+"/20]";
				PlayerPrefs.SetString("mission6text" , "see anything["+joynumber.ToString()+"/20]");
			}
			break;
		case 7://濒临死亡
			if(PlayerPrefs.GetInt("mission7") == 0)
			{
				PlayerPrefs.SetInt("mission7" , 1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 8://第二次复活
			if(PlayerPrefs.GetInt("mission8") == 0)
			{
				PlayerPrefs.SetInt("mission8",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 9://做任务获得金币
			if(PlayerPrefs.GetInt("mission9") == 0)
			{
				// Counts calls, not coin amounts; the hundredth call in one session awards it.
				golds++;
				if(golds == 100)
				{
					PlayerPrefs.SetInt("mission9",1);
					UIAchievement._UIAchievement.pushAchievementToList(num);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
				}
			}
			break;
		case 10://初入职场
			if(PlayerPrefs.GetInt("mission10") == 0)
			{
				PlayerPrefs.SetInt("mission10",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 11://一等公民
			if(PlayerPrefs.GetInt("mission11") == 0)
			{
				PlayerPrefs.SetInt("mission11",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 12://一统江湖
			if(PlayerPrefs.GetInt("mission12") == 0)
			{
				PlayerPrefs.SetInt("mission12",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 13://路怒——使用车速500km/h
			if(PlayerPrefs.GetInt("mission13") == 0)
			{
				PlayerPrefs.SetInt("mission13",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		//路怒——使用车速1000km/h
		case 19:
			if(PlayerPrefs.GetInt("mission19") == 0)
			{
				PlayerPrefs.SetInt("mission19",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 20:
			if(PlayerPrefs.GetInt("mission20") == 0)
			{
				PlayerPrefs.SetInt("mission20",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
				//不可跳过的重伤
		case 24:
		// Ids 24 and 25 share one distance check, so calling either id evaluates both tiers.
		case 25:
			
			// The raw value is compared against 100000 and 10000000 and divided by 1000 for the
			// title, so 10000000 shows as 10000/10000.
			int distance = Gameinfo.m_gameinfo.LoadMaxDistance();
			// The else-if awards at most one tier per call: with both flags unset and a distance
			// of 20000000, the first call awards 24 and a later call awards 25.
			if(PlayerPrefs.GetInt("mission24") == 0/*第一次打开*/&&distance>=100000)
			{
				PlayerPrefs.SetInt("mission24",1);
				UIAchievement._UIAchievement.pushAchievementToList(24);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[24]));
			}
			else if(PlayerPrefs.GetInt("mission25") == 0/*第一次打开*/&&distance>10000000)
			{
				PlayerPrefs.SetInt("mission25",1);
				UIAchievement._UIAchievement.pushAchievementToList(25);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[25]));
			}
			else//不是第一次打开，直接中断
			{
				// Reached only when nothing was awarded on this call, e.g. a distance of 2500000
				// with 24 already set gives "oh,boy![2500/10000]".
				Gameinfo.m_gameinfo.achievement_title[25] = "oh,boy!["+(distance/1000).ToString()+"/10000]";
				PlayerPrefs.SetString("mission25text" , "oh,boy!["+(distance/1000).ToString()+"/10000]");
			}
			break;
		case 28://追求宇宙的终极真理
			if(PlayerPrefs.GetInt("mission28") == 0)
			{
				PlayerPrefs.SetInt("mission28",1);
				UIAchievement._UIAchievement.pushAchievementToList(num);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
			}
			break;
		case 29:
		case 30:
		case 31:
		case 32:
		case 33:
		case 34:
			// Any id from 29 to 34 checks all six cars independently, so one call can award
			// several; car slot 6 maps to 29, down to slot 1 mapping to 34.
			if(PlayerPrefs.GetInt("mission29") == 0&&Gameinfo.m_gameinfo.LoadBuycar(6) == 1)
			{
				PlayerPrefs.SetInt("mission29",1);
				UIAchievement._UIAchievement.pushAchievementToList(29);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[29]));
			}
			if(PlayerPrefs.GetInt("mission30") == 0&&Gameinfo.m_gameinfo.LoadBuycar(5) == 1)
			{
				PlayerPrefs.SetInt("mission30",1);
				UIAchievement._UIAchievement.pushAchievementToList(30);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[30]));
			}
			if(PlayerPrefs.GetInt("mission31") == 0&&Gameinfo.m_gameinfo.LoadBuycar(4) == 1)
			{
				PlayerPrefs.SetInt("mission31",1);
				UIAchievement._UIAchievement.pushAchievementToList(31);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[31]));
			}
			if(PlayerPrefs.GetInt("mission32") == 0&&Gameinfo.m_gameinfo.LoadBuycar(3) == 1)
			{
				PlayerPrefs.SetInt("mission32",1);
				UIAchievement._UIAchievement.pushAchievementToList(32);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[32]));
			}
			if(PlayerPrefs.GetInt("mission33") == 0&&Gameinfo.m_gameinfo.LoadBuycar(2) == 1)
			{
				PlayerPrefs.SetInt("mission33",1);
				UIAchievement._UIAchievement.pushAchievementToList(33);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[33]));
			}
			if(PlayerPrefs.GetInt("mission34") == 0&&Gameinfo.m_gameinfo.LoadBuycar(1) == 1)
			{
				PlayerPrefs.SetInt("mission34",1);
				UIAchievement._UIAchievement.pushAchievementToList(34);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[34]));
				
			}
			break;
		case 35:
			if(PlayerPrefs.GetInt("mission35") == 0)
			{
				// Counts the car slots 1 to 7 whose LoadBuycar value is 1; the award needs all
				// seven.
				int buycar = 0;
				for(int i=1;i<=7;i++)
				{
					if(Gameinfo.m_gameinfo.LoadBuycar(i) == 1)
					{
						buycar++;
					}
				}
				if(buycar == 7)
				{
					PlayerPrefs.SetInt("mission35",1);
					UIAchievement._UIAchievement.pushAchievementToList(num);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[num]));
				}
			}
			break;
		case 36://挣钱5000
		case 37: //挣钱10000
			// Two tiers in order: 37 is checked only once 36's flag is set, so the first call past
			// 10000 money awards only 36 and a later call awards 37. Both tests are strict, so
			// exactly 5000 does not qualify.
			if(PlayerPrefs.GetInt("mission36") == 0)
			{
				if(Gameinfo.m_gameinfo.LoadMoney() > 5000)
				{
					PlayerPrefs.SetInt("mission36" , 1);
					UIAchievement._UIAchievement.pushAchievementToList(36);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[36]));
				}
			}
			else if(PlayerPrefs.GetInt("mission37")  == 0)
			{
				if(Gameinfo.m_gameinfo.LoadMoney() > 10000)
				{
					PlayerPrefs.SetInt("mission37" , 1);
					UIAchievement._UIAchievement.pushAchievementToList(37);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[37]));
				}
			}
			break;
		case 38://花钱5000
		case 39://花钱100000
			// Same two-tier pattern as 36 and 37, using LoadExpenseMoney with strict thresholds of
			// 5000 and 100000.
			if(PlayerPrefs.GetInt("mission38") == 0)
			{
				if(Gameinfo.m_gameinfo.LoadExpenseMoney() > 5000)
				{
					PlayerPrefs.SetInt("mission38" , 1);
					UIAchievement._UIAchievement.pushAchievementToList(38);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[38]));
				}
			}
			else if(PlayerPrefs.GetInt("mission39") == 0)
			{
				if(Gameinfo.m_gameinfo.LoadExpenseMoney() > 100000)
				{
					PlayerPrefs.SetInt("mission39" , 1);
					UIAchievement._UIAchievement.pushAchievementToList(39);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[39]));
				}
			}
			break;
		}
	}
	/// <summary>
	/// value is the caller's measure for the id group. A call that passes only an id binds to the
	/// overload above, not to this one.
	/// </summary>
	public static void achievement(int num,float value=0 )
	{
		switch(num)
		{
		case 14://里程数——1000公里
		case 15://里程数——10000公里
		case 16://里程数——50000公里
			// Three tiers tried in order, one per call: 14 needs value >= 5000, 15 needs >= 10000
			// once 14 is set, and 16 needs >= 50000 once 15 is set. A value of 60000 with nothing
			// set awards only 14 on that call.
			if(PlayerPrefs.GetInt("mission14") == 0)
			{
				if(value >= 5000f)
				{
					PlayerPrefs.SetInt("mission14",1);
					UIAchievement._UIAchievement.pushAchievementToList(14);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[14]));
				}
			}
			else if(PlayerPrefs.GetInt("mission15") == 0)
			{
				if(value >= 10000f)
				{
					PlayerPrefs.SetInt("mission15",1);
					UIAchievement._UIAchievement.pushAchievementToList(15);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[15]));
				}
			}
			else if(PlayerPrefs.GetInt("mission16") == 0)
			{
				if(value >= 50000f)
				{
					PlayerPrefs.SetInt("mission16",1);
					UIAchievement._UIAchievement.pushAchievementToList(16);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[16]));
				}
			}
			else
			{
				// Reached only when all three flags are already set.
				Debug.Log("ALL Complete");
			}
			break;
		case 17://无冬无夏
		case 18://不知寒暑
			// Two tiers on value: 17 when above 10, then 18 when above 30 on a later call, once 17
			// is set.
			if(PlayerPrefs.GetInt("mission17") == 0)
			{
				if(value > 10f)
				{
					PlayerPrefs.SetInt("mission17",1);
					UIAchievement._UIAchievement.pushAchievementToList(17);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[17]));
				}
			}
			else if(PlayerPrefs.GetInt("mission18") == 0)
			{
				if(value >30f)
				{
					PlayerPrefs.SetInt("mission18",1);
					UIAchievement._UIAchievement.pushAchievementToList(18);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[18]));
				}
			}
			break;
		case 21://次元穿梭
		case 22://我勒个神马
		case 23://终将归宿
			// These tiers test the in-memory achievement_IsSuccess array instead of PlayerPrefs,
			// so they depend on LoadAchievementSuccess having loaded the flags first. The else-if
			// chain awards at most one per call.
			if(Gameinfo.m_gameinfo.achievement_IsSuccess[21] == 0&&value >= 5000f)
			{
				Gameinfo.m_gameinfo.achievement_IsSuccess[21] = 1;//1代表已解锁，0代表未解锁
				PlayerPrefs.SetInt("mission21" , 1);
				UIAchievement._UIAchievement.pushAchievementToList(21);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[21]));
			}
			else if(Gameinfo.m_gameinfo.achievement_IsSuccess[22] == 0&&value >= 20000f)
			{
				Gameinfo.m_gameinfo.achievement_IsSuccess[22] = 1;//1代表已解锁，0代表未解锁
				PlayerPrefs.SetInt("mission22" , 1);
				UIAchievement._UIAchievement.pushAchievementToList(22);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[22]));
			}
			else  if(Gameinfo.m_gameinfo.achievement_IsSuccess[23] == 0&&value >= 50000f)
			{
				Gameinfo.m_gameinfo.achievement_IsSuccess[23] = 1;//1代表已解锁，0代表未解锁
				PlayerPrefs.SetInt("mission23" , 1);
				UIAchievement._UIAchievement.pushAchievementToList(23);
				Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[23]));
			}
			break;	
		case 26://游戏时长——10min
		case 27:
			if(PlayerPrefs.GetInt("mission26") == 0)
			{
				// The check uses the GameTime stored by the previous call, and value then replaces
				// it, so value is treated as a running total in seconds; 600 and 7200 match the 10
				// and 120 minute targets in the title.
				float getfloat = PlayerPrefs.GetFloat("GameTime");
				if(getfloat > 600)
				{
					PlayerPrefs.SetInt("mission26" , 1);
					PlayerPrefs.SetFloat("GameTime" , value);
					UIAchievement._UIAchievement.pushAchievementToList(26);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[26]));
					// break leaves the switch, so the title is not refreshed on the call that
					// awards 26 or 27.
					break;
				}
				else
				{
					PlayerPrefs.SetFloat("GameTime" , value);
				}
			}
			// Runs on the same call when 26 was not awarded, and it rereads GameTime, which by
			// then holds value.
			if(PlayerPrefs.GetInt("mission27") == 0)
			{
				float getfloat = PlayerPrefs.GetFloat("GameTime");
				if(getfloat > 7200)
				{
					PlayerPrefs.SetInt("mission27" , 1);
					PlayerPrefs.SetFloat("GameTime" , value);
					UIAchievement._UIAchievement.pushAchievementToList(27);
					Gameinfo.m_gameinfo.SaveMoney(int.Parse(Gameinfo.m_gameinfo.achievement_gold[27]));
					break;
				}
				else
				{
					PlayerPrefs.SetFloat("GameTime" , value);
				}
			}
			float gameTime = PlayerPrefs.GetFloat("GameTime");
			// Minutes are gameTime/60 as an unrounded float after a literal 0, e.g. 1500 seconds
			// shows "play!![025/120]".
			Gameinfo.m_gameinfo.achievement_title[27] = "play!![0"+(gameTime/60).ToString()+"/120]";
			PlayerPrefs.SetString("mission27text" , Gameinfo.m_gameinfo.achievement_title[27] );
			break;
		

		}
	}
	public static void LoadAchievementSuccess()
	{
		// The array length decides which ids are loaded; a missing key reads as 0, meaning not yet
		// achieved.
		for(int i=0;i<Gameinfo.m_gameinfo.achievement_IsSuccess.Length;i++)
		{
			Gameinfo.m_gameinfo.achievement_IsSuccess[i] = PlayerPrefs.GetInt("mission"+i.ToString());
			switch(i)
			{
				// Only ids 3, 4, 5, 6, 25 and 27 restore saved progress titles; 26 and every other
				// id keep the title Gameinfo already holds.
				case 26://游戏时长——10min
					break;
				case 27:
					Gameinfo.m_gameinfo.achievement_title[i] = PlayerPrefs.GetString("mission"+i.ToString()+"text");
					break;
				case 3:
					Gameinfo.m_gameinfo.achievement_title[i] = PlayerPrefs.GetString("mission"+i.ToString()+"text") ;
					break;
				case 4:
					Gameinfo.m_gameinfo.achievement_title[i] = PlayerPrefs.GetString("mission"+i.ToString()+"text");
					break;
				case 5:
					Gameinfo.m_gameinfo.achievement_title[i] = PlayerPrefs.GetString("mission"+i.ToString()+"text");
					break;
				case 6:
					Gameinfo.m_gameinfo.achievement_title[i] = PlayerPrefs.GetString("mission"+i.ToString()+"text");
					break;
				case 25:
					Gameinfo.m_gameinfo.achievement_title[i] = PlayerPrefs.GetString("mission"+i.ToString()+"text");
					break;
			}
		}
	}
	/// <summary>
	/// 重置成就条件
	/// </summary>
	public static void ResetAchievementData()
	{
		// Clears only the session counter for id 9; stored flags and PlayerPrefs counters stay as
		// they are.
		golds = 0;
	}
	/// <summary>
	/// 删除成就存储的key
	/// </summary>
	public static void DeleteAchievementData()
	{
		// Deletes only the "mission" plus id flag keys. Progress counters, GameTime, the "text"
		// keys and the in-memory achievement_IsSuccess values remain.
		for(int i=0;i<Gameinfo.m_gameinfo.achievement_IsSuccess.Length;i++)
		{
			PlayerPrefs.DeleteKey("mission"+i.ToString());
			
		}
	}
}
