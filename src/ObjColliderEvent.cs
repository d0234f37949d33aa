/*
 * Handles the trigger and collision contacts of the object this script is on, and picks an action
 * from the other collider's tag. Road markers ask for new track. Coins and magnets are used up,
 * with sound and HUD feedback. Area tiles spawn or remove AI cars. Speed zones turn the CarControl
 * boost or brake on when the object enters and off when it leaves. AI cars and obstacles start an
 * impact. Sounds play only when the stored sound switch reads 0.
 */
using UnityEngine;


public class ObjColliderEvent : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		 
		if (other.tag == "BothRoad"){// bothroad
			
			RoadBoth.m_roadboth.RoadbothEvent();
			
			print ("生成赛道");
			
		}
		// Only the gold and magnet checks form one if/else chain, and the other tags get their own
		// if checks. A collider has a single tag, so only one branch runs per contact.
		if (other.tag == "gold") {
			
			Destroy(other.gameObject);
			
			JoyEvent.m_joyevent.Recordgold();

			if(Gameinfo.m_gameinfo.Load_SwitchSound() == 0)
			{
				soundControl.m_soundControl.playGetCoinSound();
			}

		} else if (other.tag == "citie") {

			// RoadBoth.Update passes isMagnetOn to GetMagnet every frame.
			JoyEvent.isMagnetOn = true;
			DestroyObject (other.gameObject);

			UIHUD._UIHUD.showMagnet();

			SwitchAchevement.achievement(8);

			// 播放音效
			if(Gameinfo.m_gameinfo.Load_SwitchSound()==0)
			{
				soundControl.getInstance().playMagnetProps();
			}

		}

		// 车辆触发小地块时，刷新新的车辆
		if(other.tag == "area"){
			produceAICar.getInstance().newCars() ;// 播放音效在该脚本
		}

		#region 速度区域，作弊地区检测

		if(other.tag == "speedUPArea")
		{
			// 播放音效
			if(Gameinfo.m_gameinfo.Load_SwitchSound()==0)
			{
				soundControl.getInstance().playSpeedUpArea() ;
			}

			gameObject.GetComponent<CarControl>().setIsSuperAcceleration(true);

			SwitchAchevement.achievement(19);
		}
		else if(other.tag == "slowDownArea")
		{
			// 播放音效
			if(Gameinfo.m_gameinfo.Load_SwitchSound()==0)
			{
				soundControl.getInstance().playSlowDownArea() ;
			}

			gameObject.GetComponent<CarControl>().setIsSuperDeceleration(true);

			SwitchAchevement.achievement(20);
		}

		#endregion

		// The shield skips the crash entirely. A body mass of exactly 100 passes true to
		// TriggerEvent, and any other mass passes false.
		if (other.tag == "AI" &&!JoyEvent.UseShield ){
			
			if(other.GetComponent<Rigidbody>().mass == 100)
			{
				ImpactEvent.m_impactevent.TriggerEvent(true);
			}
			else
			{
				ImpactEvent.m_impactevent.TriggerEvent(false);
			}

			// Turning off the AI car's trigger and turning on its gravity makes it a solid body
			// that falls after the hit.
			other.gameObject.GetComponent<BoxCollider>().isTrigger = false;
			other.gameObject.GetComponent<Rigidbody>().useGravity = true;
			
		}

	}


	void OnTriggerExit(Collider other) {

		if(other.tag == "area")
		{
			DestroyObject (other.gameObject);//销毁生成地块
		}

		#region 速度区域，作弊地区合三金

		if(other.tag == "speedUPArea")
		{
			// 播放音效
			soundControl.getInstance().closedSpeedUpArea() ;

			gameObject.GetComponent<CarControl>().setIsSuperAcceleration(false);
		}
		else if(other.tag == "slowDownArea")
		{
			// 播放音效
			soundControl.getInstance().closedSlowDownArea() ;

			gameObject.GetComponent<CarControl>().setIsSuperDeceleration(false);
		}

		#endregion

	}

	void OnTriggerStay(Collider other) {
		


	}

	void OnCollisionEnter(Collision other){

		if( other.collider.tag == "obstacleArea")
		{
			ImpactEvent.m_impactevent.TriggerEvent(false) ;

			SwitchAchevement.achievement(12);

			// Only the obstacle's collider is removed, so the object stays in the scene but cannot
			// start this impact again.
			Destroy(other.collider.gameObject.GetComponent<Collider>());

			produceAICar.getInstance().destroyAll();
		}
		
	}
	
}
