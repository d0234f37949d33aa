/*
 * Shows queued achievement popups one at a time. pushAchievementToList stores ids in a fixed array
 * where -1 marks an empty slot, and FixedUpdate shows the head id's title and gold once nothing is
 * showing. showAchievement shifts that id out and plays the tween in; after 3 seconds
 * hideAchievement reverses it and clears the busy flag 1.5 seconds later.
 */
using UnityEngine;

public class UIAchievement : MonoBehaviour {

	public static UIAchievement _UIAchievement;
	/// <summary>
	/// 成就的父
	/// </summary>
	public GameObject _Achievement;
	/// <summary>
	/// 成就是否正在展示
	/// </summary>
	private bool _IsShowingAchievement = false;

	[HideInInspector]
	public int[] _AchievementList = new int[10];
	
	// Use this for initialization
	void Awake () {
	
		// Static handle used by SwitchAchevement; it is null until this Awake runs.
		_UIAchievement = this;
		for(int i=0;i<_AchievementList.Length;i++)
		{
			_AchievementList[i] = -1;
		}
	}
	void Start () {

	}
	
	void FixedUpdate () {
		if(!_IsShowingAchievement && _AchievementList[0] != -1)
		{
			int achID = _AchievementList[0];
			showAchievement(Gameinfo.m_gameinfo.achievement_title[achID], "", Gameinfo.m_gameinfo.achievement_gold[achID]);
		}
	}
	/// <summary>
	/// 展示成就
	/// </summary>
	public void showAchievement(string title,string info,string gold)
	{
		if(GameState.m_currentState.Equals(GameState._currentState.GameStart))
		{
			UIHUD._UIHUD.refreshCoins(int.Parse(gold));
		}
		if(GameState.m_currentState.Equals(GameState._currentState.SelectCar))
		{
			UIEvent.m_UIevent.refreshGoldLabel();
		}

		_IsShowingAchievement = true;
		refreshAchievementList();
		_Achievement.GetComponent<TweenPosition>().Play();//动画进入效果
		Invoke("hideAchievement",3f);
		_Achievement.transform.Find("Label_Title").GetComponent<UILabel>().text = title;
		_Achievement.transform.Find("Label_Info").GetComponent<UILabel>().text = info;
		_Achievement.transform.Find("Label_Gold").GetComponent<UILabel>().text = gold;
	}
	/// <summary>
	/// 隐藏成就
	/// </summary>
	public void hideAchievement()
	{
		_Achievement.GetComponent<TweenPosition>().PlayReverse();
		Invoke("hideAchievementStep2",1.5f);
	}
	/// <summary>
	/// 隐藏成就（撤入动画播放完成）
	/// </summary>
	private void hideAchievementStep2()
	{
		_IsShowingAchievement = false;
	}
	/// <summary>
	/// 把成就添加到待显示成就的列表
	/// </summary>
	public void pushAchievementToList(int achID)
	{
		// Stops before the last slot, so at most nine ids wait; when those are full, the new id is
		// dropped.
		for(int i=0;i<_AchievementList.Length-1;i++)
		{
			if(_AchievementList[i] == -1)
			{
				_AchievementList[i] = achID;
				break;
			}
		}
	}
	/// <summary>
	/// 刷新成就列表
	/// </summary>
	private void refreshAchievementList()
	{
		// Removes the head by shifting every entry left one place and emptying the last slot.
		for(int i=0;i<_AchievementList.Length-1;i++)
		{
			_AchievementList[i] = _AchievementList[i+1];
		}
		_AchievementList[_AchievementList.Length - 1] = -1;
	}
}
