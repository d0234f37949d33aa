using UnityEngine;

public class UseAndroidMethod : MonoBehaviour {

#if UNITY_ANDROID
	
	public const int TOP = 48;
	public const int BOTTOM = 80;
	public const int LEFT = 3;
	public const int CENTER_VERTICAL = 16;
	public const int RIGHT = 5;
	public const int FILL_VERTICAL = 112;
	public const int CENTER_HORIZONTAL = 1;
	
	public  static  UseAndroidMethod myuse;

	public static void  DisplayInterstitial()
	{
	}

	public static void HideBanner()
	{
	}

	public static void DisPlayBannerWithPosition(int PositionX,int PositionY)
	{
	}

	public static void Rate()
	{ 
	}
  
	public static string Getversion()
	{
		return null;
	}
#endif
}
