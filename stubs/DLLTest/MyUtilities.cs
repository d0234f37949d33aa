// Stand-in for the DLLTest helper library: keeps game data in PlayerPrefs. Not its code; just what the scripts call.
using UnityEngine;

namespace DLLTest
{
	public enum MYTypeof { Int }

	public static class MyUtilities
	{
		public static int SaveAndGetGameData(string key, int value, MYTypeof type)
		{
			PlayerPrefs.SetInt(key, value);
			return PlayerPrefs.GetInt(key);
		}
	}
}
