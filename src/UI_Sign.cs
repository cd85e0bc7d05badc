/*
 * Names the integer signs that button handlers compare with BaseButton.m_iSign to tell which
 * button was clicked. Each group shares a name prefix and mostly a block of values that starts at
 * a multiple of ten. Every value here is distinct, so one number identifies one button. Because
 * they are const, they can be used as switch case labels, as VideoRewardUI does with
 * VIDEO_AD_UI_OK.
 */
using UnityEngine;

public class UI_Sign {

	/// <summary>
	/// PLAY_GAME_UI signs take 1 to 9.
	/// </summary>
	public const int PLAY_GAME_UI_PUSH = 1;
	public const int PLAY_GAME_UI_EASY = 2;
	public const int PLAY_GAME_UI_SKILL = 3;
	public const int PLAY_GAME_UI_PAUSE = 4;
	public const int PLAY_GAME_UI_LEFT = 5;
	public const int PLAY_GAME_UI_RIGHT = 6;
	public const int PLAY_GAME_UI_ADDSPEED = 7;
	public const int PLAY_GAME_UI_AUTOJUMP = 8;
	public const int PLAY_GAME_UI_SHIELD = 9;
	/// <summary>
	/// PAUSE_UI signs continue the same run from 10 to 15 instead of starting a new block.
	/// </summary>
	public const int PAUSE_UI_RESTART = 10;
	public const int PAUSE_UI_RESUME = 11;
	public const int PAUSE_UI_QUIT = 12;
	public const int PAUSE_UI_MANUAL = 13;
	public const int PAUSE_UI_GRAVITY = 14;
	public const int PAUSE_UI_SENSITIVE = 15;
	/// <summary>
	/// The LEVEL_UI block starts at 20, and 21 is not assigned.
	/// </summary>
	public const int LEVEL_UI_BACK = 20;
	public const int LEVEL_UI_PREPAGE = 22;
	public const int LEVEL_UI_NEXTPAGE = 23;
	public const int LEVEL_UI_STORE = 24;
	public const int LEVEL_UI_NUMONE = 25;
	public const int LEVEL_UI_NUMTWO = 26;
	public const int LEVEL_UI_NUMTHREE = 27;
	public const int LEVEL_UI_NUMFOUR = 28;
	public const int LEVEL_UI_NUMFIVE = 29;
	public const int LEVEL_UI_NUMSIX = 30;
	public const int LEVEL_UI_STEPONE = 31;
	public const int LEVEL_UI_STEPTWO = 32;
	public const int LEVEL_UI_STEPTHREE = 33;
	/// <summary>
	/// MAIN_UI signs take 40 to 48.
	/// </summary>
	public const int MAIN_UI_SHOP = 40;
	public const int MAIN_UI_MYHORSE = 41;
	public const int MAIN_UI_SINGLEPLAYER = 42;
	public const int MAIN_UI_LEFT = 43;
	public const int MAIN_UI_RIGHT = 44;
	public const int MAIN_UI_STORE = 45;
	public const int MAIN_UI_BACK = 46;
	public const int MAIN_UI_DAILYTASK = 47;
	public const int MAIN_UI_OFFERTIME = 48;
	/// <summary>
	/// END_UI signs take 50 to 53.
	/// </summary>
	public const int END_UI_RESTART = 50;
	public const int END_UI_NEXT = 51;
	public const int END_UI_QUIT = 52;
	public const int END_UI_GO = 53;
	/// <summary>
	/// LEVEL_INFO_UI signs take 60 to 63.
	/// </summary>
	public const int LEVEL_INFO_UI_BACK = 60;
	public const int LEVEL_INFO_UI_DAILYTASK = 61;
	public const int LEVEL_INFO_UI_STORE = 62;
	public const int LEVEL_INFO_UI_NEXT = 63;
	/// <summary>
	/// HORSE_SELECT_UI fills the whole block from 70 to 79.
	/// </summary>
	public const int HORSE_SELECT_UI_BACK = 70;
	public const int HORSE_SELECT_UI_PAY = 71;
	public const int HORSE_SELECT_UI_STORE = 72;
	public const int HORSE_SELECT_UI_REIN = 73;
	public const int HORSE_SELECT_UI_SHOE = 74;
	public const int HORSE_SELECT_UI_SADDLE = 75;
	public const int HORSE_SELECT_UI_WHIP = 76;
	public const int HORSE_SELECT_UI_START = 77;
	public const int HORSE_SELECT_UI_LEFT = 78;
	public const int HORSE_SELECT_UI_RIGHT = 79;
	
	/// <summary>
	/// A single entry at 85, set apart from any block start.
	/// </summary>
	public const int TRANSITION_END_UI_TOUCH = 85;
	
	/// <summary>
	/// UPDATE_HORSE_UI signs run from 91 to 100, starting one past the ten and ending on 100.
	/// </summary>
	public const int UPDATE_HORSE_UI_BACK = 91;
	public const int UPDATE_HORSE_UI_STORE = 92;
	public const int UPDATE_HORSE_UI_DAILYTASK = 93;
	public const int UPDATE_HORSE_UI_LEFT = 94;
	public const int UPDATE_HORSE_UI_RIGHT = 95;
	public const int UPDATE_HORSE_UI_REIN = 96;
	public const int UPDATE_HORSE_UI_SHOE = 97;
	public const int UPDATE_HORSE_UI_SADDLE = 98;
	public const int UPDATE_HORSE_UI_WHIP = 99;
	public const int UPDATE_HORSE_UI_PAY = 100;
	
	/// <summary>
	/// SHOP_WITH_HORSE_UI signs take 110 to 118.
	/// </summary>
	public const int SHOP_WITH_HORSE_UI_BACK = 110;
	public const int SHOP_WITH_HORSE_UI_STORE = 111;
	public const int SHOP_WITH_HORSE_UI_DAILYTASK = 112;
	public const int SHOP_WITH_HORSE_UI_LEFT = 113;
	public const int SHOP_WITH_HORSE_UI_RIGHT = 114;
	public const int SHOP_WITH_HORSE_UI_PAY = 115;
	public const int SHOP_WITH_HORSE_UI_COIN = 116;
	public const int SHOP_WITH_HORSE_UI_HORSE = 117;
	public const int SHOP_WITH_HORSE_UI_OFFERTIME = 118;
	
	/// <summary>
	/// SHOP_WITH_DOLLAR_UI signs run from 120 to 131, past 130 into the next ten.
	/// </summary>
	public const int SHOP_WITH_DOLLAR_UI_BACK = 120;
	public const int SHOP_WITH_DOLLAR_UI_STORE = 121;
	public const int SHOP_WITH_DOLLAR_UI_DAILYTASK = 122;
	public const int SHOP_WITH_DOLLAR_UI_COIN = 123;
	public const int SHOP_WITH_DOLLAR_UI_TOOL = 124;
	public const int SHOP_WITH_DOLLAR_UI_OFFERTIME = 125;
	public const int SHOP_WITH_DOLLAR_UI_WEALTH_ONE = 126;
	public const int SHOP_WITH_DOLLAR_UI_WEALTH_TWO = 127;
	public const int SHOP_WITH_DOLLAR_UI_WEALTH_THREE = 128;
	public const int SHOP_WITH_DOLLAR_UI_WEALTH_FOUR = 129;
	public const int SHOP_WITH_DOLLAR_UI_WEALTH_FIVE = 130;
	public const int SHOP_WITH_DOLLAR_UI_WEALTH_SIX = 131;
	
	/// <summary>
	/// SHOP_WITH_TOOL_UI continues directly at 132, so a new SHOP_WITH_DOLLAR_UI entry cannot take
	/// 132 without a clash.
	/// </summary>
	public const int SHOP_WITH_TOOL_UI_ADDSPEED = 132;
	public const int SHOP_WITH_TOOL_UI_SHIELD = 133;
	public const int SHOP_WITH_TOOL_UI_AUTOJUMP = 134;
	public const int SHOP_WITH_TOOL_UI_CANCEL = 135;
	
	/// <summary>
	/// CENTER_UI signs take 140 to 146.
	/// </summary>
	public const int CENTER_UI_CANCEL = 140;
	public const int CENTER_UI_GRAVITY = 141;
	public const int CENTER_UI_MANUAL = 142;
	public const int CENTER_UI_MUSIC = 143;
	public const int CENTER_UI_SOUND = 144;
	public const int CENTER_UI_SENSITIVE = 145;
	public const int CENTER_UI_CREDIT = 146;
	
	/// <summary>
	/// CREDIT_UI_CANCEL at 147 sits among the CENTER_UI values, and two more CENTER_UI signs follow
	/// at 148 and 149.
	/// </summary>
	public const int CREDIT_UI_CANCEL = 147;
	public const int CENTER_UI_NOTIFY = 148;
    public const int CENTER_UI_USERNAME = 149;
	
	/// <summary>
	/// From 150 on, the smaller groups take short runs: 150 and 151, then 152 and 153.
	/// </summary>
	public const int OFFERTIME_UI_CANCEL = 150;
	public const int OFFERTIME_UI_PAY = 151;
	
	public const int GAME_PRESENTATION_UI_TOP = 152;
	public const int GAME_PRESENTATION_UI_DOWN = 153;
	
	/// <summary>
	/// A single value at 160.
	/// </summary>
	public const int JUMP_OTHER_UI = 160;
	
	public const int FIRST_UI_MOREGAMES = 170;
	public const int FIRST_UI_DAILYLOGIN = 171;
	public const int FIRST_UI_START = 172;
	public const int FIRST_UI_GAMESET = 173;
	public const int FIRST_UI_GRADE = 174;
	
	public const int CONTROL_SELECT_UI_GRAVITY = 180;
	public const int CONTROL_SELECT_UI_MANUAL = 181;
	public const int CONTROL_SELECT_UI_OK = 182;
	
	/// <summary>
	/// DAILY_LOGIN_UI takes 200 and 201, and each later group starts at its own ten up to 250.
	/// </summary>
	public const int DAILY_LOGIN_UI_CLAIM = 200;
	public const int DAILY_LOGIN_UI_CANCEL = 201;
	
	public const int DAILY_TASK_UI_CANCEL = 210;
	public const int DAILY_TASK_UI_TASK_ITEM = 211;
	
	public const int REWARD_CONFIRM_UI_OK = 220;
	public const int REWARD_CONFIRM_UI_CANCEL = 221;
	
	public const int EXIT_UI_MOREGAMES = 230;
	public const int EXIT_UI_YES = 231;
	public const int EXIT_UI_NO = 232;
	
	public const int RATE_UI_GO = 240;
	public const int RATE_UI_CANCEL = 241;	
	
	public const int FIRST_WON_REWARD_UI_CLAIM = 250;
	
	/// <summary>
	/// The video ad signs sit apart at 1000 and 1001, well above the other blocks. VideoRewardUI
	/// uses 1001 for its OK button.
	/// </summary>
	public const int VIDEO_AD = 1000;
	public const int VIDEO_AD_UI_OK = 1001;
	
}
