// Stand-in for the Android billing plugin. Not its code; it never pays, it only says so.
using System;

public class AndroidSDK
{
	public static AndroidSDK _instance = new AndroidSDK();

	public void pay(int id) { Console.WriteLine("AndroidSDK.pay(" + id + "): not paid"); }
}
