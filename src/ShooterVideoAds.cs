/*
 * Caps and pays out rewarded video ads by reward key. ShowVideo checks the key's watch count
 * against its cap. It either plays the ad through the base class or calls ToastVideo on the
 * current Android activity. Reward grants the matching item, opens the reward dialog, raises the
 * count and posts this object as an event. Bucks and coins share the normal key's counter, and
 * Reset clears the normal, energy and lottery counters.
 */
using UnityEngine;
using System.Collections.Generic;
using Dev;
using Jalrinor.Events;
using Jalrinor.Excel;
using Jalrinor.Cs;

public class ShooterVideoAds : AbsVideoAds<ShooterVideoAds>,IEvent
{
	/// <summary>
	/// GetMaxCount returns this for keys with no cap, and IsKeyAvailable treats such keys as always
	/// available.
	/// </summary>
	public const int UNLIMIT = -1;
	
	public const string TYPE_NORMAL = "normal";
	public const string TYPE_ENERGY = "energy";
	public const string TYPE_LOTTERY = "lottery";
	public const string TYPE_BUCKS = "bucks";
	public const string TYPE_COINS = "coins";
	public const string ID_ENERGY = "item03";
	public const string ID_COINS = "item02";
	public const string ID_BUCKS = "item01";
	public const string ID_LOTTERY = "free_roll";
	
	private static Dictionary<string,int> normalCounts;
	private static Dictionary<string,int> energyCounts;
	private static Dictionary<string,int> lotteryCounts;
	private static Dictionary<string,int> bucksCounts;
	private static Dictionary<string,int> coinsCounts;
	
	public override void VideoReady()
	{
		base.VideoReady();
		EventManager.Instance.Post(this);
	}
	
	public override void VideoUnready()
	{
		base.VideoUnready();
		EventManager.Instance.Post(this);
	}
	
	public bool IsKeyAvailable(string key)
	{
		// Example: coins has max 3, so with a shared normal count of 2 it is available and at 3 it
		// is not. Normal and bucks return UNLIMIT and are always available. Unknown keys cap at 0
		// and never are.
		if(GetMaxCount(key) > GetCurrentCount(key) || GetMaxCount(key)==UNLIMIT)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public override void ShowVideo(string id)
	{
		if(IsKeyAvailable(id))
			base.ShowVideo(id);
		else
		{
			try
			{
				currentId = id;
				// Any failure of the Java bridge, such as running outside an Android player, is
				// caught and logged rather than thrown.
				var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				activity.Call("ToastVideo");
			}
			catch(System.Exception e)
			{
				Log.D(e);
			} 
		}
	}
	
	public override int GetCurrentCount (string key)
	{
		switch(key)
		{
			// Bucks and coins have no counter of their own and read the normal one. Watching
			// either therefore counts against the other and against normal's reward tier in
			// GetReward.
			case TYPE_BUCKS:
			case TYPE_COINS:
				return base.GetCurrentCount(TYPE_NORMAL);
			default:
				return base.GetCurrentCount(key);
		}
	}
	
	public override void SetCurrentCount (string key, int count)
	{
		switch(key)
		{
			// Writes for bucks and coins go to the normal counter, matching GetCurrentCount.
			case TYPE_BUCKS:
			case TYPE_COINS:
				 base.SetCurrentCount(TYPE_NORMAL,count);
				break;
			default:
				 base.SetCurrentCount(key,count);
				break;
				
		}
	}
	
	public override int GetMaxCount (string key)
	{
		switch(key)
		{
			case TYPE_NORMAL:
				return UNLIMIT;
			case TYPE_ENERGY:
				return 1;
			case TYPE_LOTTERY:
				return 1;
			case TYPE_BUCKS:
				return UNLIMIT;
			case TYPE_COINS:
				return 3;
			default:
				// Any other key gets 0, which IsKeyAvailable always rejects.
				return 0;
		}
	}
	
	/// <summary>
	/// Bucks and coins need no reset of their own because they share the normal counter.
	/// </summary>
	public override void Reset ()
	{
		SetCurrentCount(TYPE_NORMAL,0);
		SetCurrentCount(TYPE_ENERGY,0);
		SetCurrentCount(TYPE_LOTTERY,0);
	}
	
	public void Reward()
	{
		// Pays out once for the stored id and clears it, so a repeated call does nothing until
		// currentId is set again.
		if(!string.IsNullOrEmpty(currentId))
		{
			Reward(currentId);
			currentId = null;
		}
	}
	
	public override void Reward (string key)
	{
		var reward = GetReward(key);
		var energyInfo = ShooterData.Instance.GetItemInfo(ID_ENERGY);
		
		// If adding the energy reward of 5 would reach the cap while the energy screen is open,
		// that screen is closed first. Example: count 7 with limit 12 gives 12 >= 12, so it
		// closes.
		if(energyInfo.count + 5 >= energyInfo.count_limit && SingletonScript<ShooterUIManager>.Instance.currentStateName.Equals("STATE_ENERGY"))
		{
			SingletonScript<ShooterUIManager>.Instance.Last();
		}
		
		// Both dialog callbacks do the same thing: float the reward icon and amount from the
		// dialog button, then go back one UI state.
		SingletonScript<ShooterUIManager>.Instance.Next("STATE_REWARD",new TipsDialog.Message(string.Empty,"Video Reward","+"+reward.count,"COLLECT",reward.icon,delegate() {
			SingletonScript<UIBallon>.Instance.Show(GameObjectPool.Instance.FindComponent<UIAnchor>("reward_dialog_btn01"),reward.icon,"+"+reward.count,new Vector2(0,0.1f),new Vector2(0,0),0.75f);
			SingletonScript<ShooterUIManager>.Instance.Last();
		},delegate() {
			SingletonScript<UIBallon>.Instance.Show(GameObjectPool.Instance.FindComponent<UIAnchor>("reward_dialog_btn01"),reward.icon,"+"+reward.count,new Vector2(0,0.1f),new Vector2(0,0),0.75f);
			SingletonScript<ShooterUIManager>.Instance.Last();
		},false));
		
		// Each item is credited with the source tag "Video"; the lottery case also refreshes the
		// UISlyder view.
		switch(reward.ID)
		{
			case ID_COINS:
				ShooterData.Instance.UpdateItemInfo("Video",reward.ID, reward.count,true,false);
				break;
			
			case ID_BUCKS:
				ShooterData.Instance.UpdateItemInfo("Video",reward.ID,reward.count,true,false);
				break;
			case ID_ENERGY:
				ShooterData.Instance.UpdateItemInfo("Video",reward.ID,reward.count,true,false);
				break;
			
			case ID_LOTTERY:
				ShooterData.Instance.UpdateItemInfo("Video",reward.ID,reward.count,true,false);
				GameObjectPool.Instance.FindComponent<SlyderAdapter>("UISlyder").UpdateInfo();
				break;
		}
		
		// The count rises after the grant; for bucks and coins this raises the shared normal
		// counter.
		SetCurrentCount(key,GetCurrentCount(key)+1);
		EventManager.Instance.Post(this);
	}
	
	public ItemInfo GetReward(string key)
	{
		ItemInfo item = null;
		switch(key)
		{
			case TYPE_NORMAL:
				// Example: with the normal count at 0, 1 or 2 the reward is 1 coin item; from 3
				// onward it becomes 200 bucks.
				if(GetCurrentCount(TYPE_NORMAL)<3)
				{
					item = new ItemInfo();
					item.ID = ID_COINS;
					item.icon = "UI/All0.gold_02";
					item.count = 1;
				}
				else
				{
					item = new ItemInfo();
					item.ID = ID_BUCKS;
					item.icon = "UI/All0.money_02";
					item.count = 200;
				}
				break;
			
			case TYPE_ENERGY:
				item = new ItemInfo();
				item.ID = ID_ENERGY;
				item.icon = "UI/All0.power_02";
				item.count = 5;
				break;
				
			case TYPE_LOTTERY:
				item = new ItemInfo();
				item.ID = ID_LOTTERY;
				item.icon = "UI/All0.ringicon_01";
				item.count = 1;
				break;
				
			case TYPE_BUCKS:
				item = new ItemInfo();
				item.ID = ID_BUCKS;
				item.icon = "UI/All0.money_02";
				item.count = 200;
				break;
				
			case TYPE_COINS:
				item = new ItemInfo();
				item.ID = ID_COINS;
				item.icon = "UI/All0.gold_02";
				item.count = 1;
				break;
		}

		// Unknown keys return null.
		return item;
	}
}
