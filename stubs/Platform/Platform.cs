/*
 * Stand-in for the phone's platform layer (ads, in-app billing, analytics, local notifications, the
 * daily bonus, network state, the fake loading screen) that the game's scripts call as Platform.
 * It does the plain thing on this machine: there is no platform wallet (the game keeps its coins),
 * billing answers unpaid, analytics, adverts, "more games" and rating are printed with Debug.Log,
 * notifications are kept by id and printed, the network state is this machine's, and a rewarded
 * video completes at once and opens the game's video reward screen. The daily-bonus service keeps
 * its claim day and date in PlayerPrefs under its own keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Platform
{
	//---fake loading
	public static bool bWaitFakeLoadingOver = false;
	public static float lanuchWaitTime = 5f;

	//---服务器时间（秒，同 DateTime.Now.Ticks / 10000000）
	public static long lServerTime = 0L;

	//---视频广告
	public static bool g_bAdIsReady = true;

	//---本地通知文本，按 NotificationType 编号
	public static string[] notification = new string[(int)NotificationType.END];

	private static Dictionary<int, string> dicNotification = new Dictionary<int, string>();

	//---每日奖励（自己的 PlayerPrefs 键）
	private const string DAILY_BONUS_DAY = "platformDailyBonusDay";		// 上次领取的是第几天 1..5
	private const string DAILY_BONUS_DATE = "platformDailyBonusDate";	// 上次领取的日期（自 0001-01-01 起的天数）
	private const int DAILY_BONUS_TOTAL_DAY = 5;

	private static bool bInit = false;

	static Platform()
	{
		notification[(int)NotificationType.DailyReward] = "Your daily bonus is waiting. Come and claim it!";
		notification[(int)NotificationType.HintLogin] = "Your horses miss you. Come back and race!";
	}

	public static void Init()
	{
		if (bInit)
			return;
		bInit = true;
		Debug.Log("Platform.Init");
	}

	//---金币：没有平台钱包
	public static int GetCoins()
	{
		return -1;
	}

	public static bool SetCoins(int total)
	{
		return false;
	}

	//---网络
	public static bool IsConnectNetwork()
	{
		return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
	}

	public static void GetServerTime()
	{
		lServerTime = DateTime.Now.Ticks / 10000000;
	}

	//---视频广告：立即播完，打开奖励界面
	public static bool IsShowVideoBtn()
	{
		return true;
	}

	public static void PlayAd()
	{
		Debug.Log("Platform.PlayAd");
		DynamicLoadUI.instance.ActiveVideoRewardUI();
	}

	//---计费：未付款，不加任何东西
	public static bool callBilling(int index)
	{
		Debug.Log("Platform.callBilling " + index);
		return false;
	}

	//---广告
	public static void showFeatureView(FeatureViewPosType pos)
	{
		Debug.Log("Platform.showFeatureView " + pos);
	}

	public static void hideFeatureView()
	{
		Debug.Log("Platform.hideFeatureView");
	}

	public static void showFullScreenSmall()
	{
		Debug.Log("Platform.showFullScreenSmall");
	}

	public static void showFullScreenSmallExit()
	{
		Debug.Log("Platform.showFullScreenSmallExit");
	}

	public static void hideFullScreenSmall()
	{
		Debug.Log("Platform.hideFullScreenSmall");
	}

	public static bool isFullScreenSmallShowing()
	{
		return false;
	}

	public static bool willShowFullScreenSamll()
	{
		return false;
	}

	public static void showMoreGames()
	{
		Debug.Log("Platform.showMoreGames");
	}

	public static void rating()
	{
		Debug.Log("Platform.rating");
	}

	public static void disableFakeLoading()
	{
		Debug.Log("Platform.disableFakeLoading");
	}

	//---本地通知
	public static void setNotification(int id, bool b, long interval, string title, string text)
	{
		dicNotification[id] = title + ": " + text;
		Debug.Log("Platform.setNotification " + id + " " + b + " " + interval + " " + dicNotification[id]);
	}

	public static void cancelNotification(int id)
	{
		dicNotification.Remove(id);
		Debug.Log("Platform.cancelNotification " + id);
	}

	//---每日奖励
	private static int Today()
	{
		return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
	}

	// 下一次（或今天已经）领取的是第几天 1..5：昨天领过则接着下一天，今天领过则是今天那天，否则（断签或领满 5 天）从第 1 天开始
	public static int getDailyBonusDay()
	{
		int iDay = PlayerPrefs.GetInt(DAILY_BONUS_DAY, 0);
		int iDate = PlayerPrefs.GetInt(DAILY_BONUS_DATE, 0);
		if (iDay >= 1 && iDate == Today())
			return iDay;
		if (iDay >= 1 && iDay < DAILY_BONUS_TOTAL_DAY && iDate == Today() - 1)
			return iDay + 1;
		return 1;
	}

	public static bool hasGetTodayBonus()
	{
		return PlayerPrefs.GetInt(DAILY_BONUS_DAY, 0) >= 1 && PlayerPrefs.GetInt(DAILY_BONUS_DATE, 0) == Today();
	}

	public static bool canShowDailyBonus()
	{
		return !hasGetTodayBonus();
	}

	public static void setDailyBonusDay()
	{
		PlayerPrefs.SetInt(DAILY_BONUS_DAY, getDailyBonusDay());
		PlayerPrefs.SetInt(DAILY_BONUS_DATE, Today());
		PlayerPrefs.Save();
	}

	//---统计事件
	public static void flurryEvent_ownHorseCount(int count)
	{
		Debug.Log("Platform.flurryEvent_ownHorseCount " + count);
	}

	public static void flurryEvent_TodayLevelWonWithStarCount(int level1Based, int stars)
	{
		Debug.Log("Platform.flurryEvent_TodayLevelWonWithStarCount " + level1Based + " " + stars);
	}

	public static void flurryEvent_TotalStar(int total)
	{
		Debug.Log("Platform.flurryEvent_TotalStar " + total);
	}

	public static void flurryEvent_LevelUnlock(int maxLevelNum)
	{
		Debug.Log("Platform.flurryEvent_LevelUnlock " + maxLevelNum);
	}

	public static void flurryEvent_unlockHorse(int horse1Based)
	{
		Debug.Log("Platform.flurryEvent_unlockHorse " + horse1Based);
	}

	public static void flurryEvent_EquipLevelOfHorse(int horse1Based, int sumOf4EquipLevels)
	{
		Debug.Log("Platform.flurryEvent_EquipLevelOfHorse " + horse1Based + " " + sumOf4EquipLevels);
	}

	public static void flurryEvent_TodayEntryLevelAndRestart(int level1Based)
	{
		Debug.Log("Platform.flurryEvent_TodayEntryLevelAndRestart " + level1Based);
	}

	public static void flurryEvent_TodayLevelWonTime(int level1Based)
	{
		Debug.Log("Platform.flurryEvent_TodayLevelWonTime " + level1Based);
	}

	public static void flurryEvent_TodayQuitOrRestartOnPause(int level1Based)
	{
		Debug.Log("Platform.flurryEvent_TodayQuitOrRestartOnPause " + level1Based);
	}

	public static void flurryEvent_BuyTool(int item1Based)
	{
		Debug.Log("Platform.flurryEvent_BuyTool " + item1Based);
	}

	public static void flurryEvent_CloseNotification()
	{
		Debug.Log("Platform.flurryEvent_CloseNotification");
	}
}
