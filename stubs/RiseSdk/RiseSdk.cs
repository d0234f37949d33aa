// Stand-in for the RiseSdk ad and analytics SDK. Not its code; it only prints what it was asked.
using System;

public class RiseSdk
{
	public enum AdEventType { AdComplete, CloseSuccess, REWARD_SUCCESS }

	public static RiseSdk Instance = new RiseSdk();

	// What the viewer does with a reward ad; the host sets it. Default: closed without reward.
	public static AdEventType ViewerAction = AdEventType.CloseSuccess;

	public void ShowAd(string tag) { Console.WriteLine("RiseSdk.ShowAd(" + tag + ")"); }

	public void Toast(string text) { Console.WriteLine("RiseSdk.Toast(" + text + ")"); }

	public void UM_use(string eventName, int a, int b) { Console.WriteLine("RiseSdk.UM_use(" + eventName + ", " + a + ", " + b + ")"); }

	public void ShowRewardAd(int id)
	{
		Console.WriteLine("RiseSdk.ShowRewardAd(" + id + ") -> " + ViewerAction);
		RiseSdkListener.Raise(ViewerAction, id, "reward", 0);
	}
}

public static class RiseSdkListener
{
	public static event Action<RiseSdk.AdEventType, int, string, int> OnAdEvent;

	internal static void Raise(RiseSdk.AdEventType outcome, int id, string tag, int type)
	{
		OnAdEvent?.Invoke(outcome, id, tag, type);
	}
}
