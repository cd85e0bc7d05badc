//每匹马的状态
public enum EuRaceState
{
    /// <summary>
    /// The aliases below all equal raceBefore, so they compare equal to it and a switch can list
    /// only one of them; ToString on this value may return any of the six names.
    /// </summary>
    raceBefore =    0,
    racing,
    raceEnd,
    racePause,
    raceWaitControlTypeSelect,
    // 旧名称，都是 raceBefore
    raceWaitting = raceBefore,
    raceWaitStartRace = raceBefore,
    raceInit = raceBefore,
    init = raceBefore,
    enumRaceStart = raceBefore,
}

public enum EuCurPlayAnimation
{
    enum_animation_stay,
    enum_animation_walk,
    enum_animation_run,
    enum_animation_jump,
    /// <summary>
    /// Equals 4, one past the last real animation.
    /// </summary>
    enum_animation_default
}

public enum EuHorseState
{
    enum_stop,
    enum_run,
    enum_Jump
}

public enum EmTaskType
{
    /// <summary>
    /// Numbering starts at 1, so a zero-initialized field of this type holds no named value.
    /// </summary>
    em_type_complete_level_count = 1,
    em_type_update_equip_times,
    em_type_gain_star_count,
    em_type_collect_coin_count,
    em_type_perfect_jump_bar_times,
}

public enum EuCameraState
{
    enum_raceBefore =   0,
    enum_walk,
    enum_follow,
    enum_left,
    enum_right,
    enum_jump,
    enum_corePos,
    enum_transition
}

public enum EuMatchSite
{
    enum_null = 0,
    enum_line_site,
    enum_ring_site,
}

public enum EuSiteType
{
    /// <summary>
    /// Ring is 0 here, while EuMatchSite puts line at 1 and ring at 2, so converting between the
    /// two enums needs a mapping rather than a cast; enum_sitetype_oval is the same value as ring.
    /// </summary>
    enum_sitetype_ring = 0,
    enum_sitetype_line,
    enum_sitetype_lineAI,
    enum_sitetype_null,
    enum_sitetype_oval = enum_sitetype_ring,     // 旧名称
}

public enum FeatureViewPosType
{
    MIDDLE = 0,
    LEFT,
    RIGHT,
    MIDDLE_LONG,
};

public enum EuPlaySoundInStable
{
    enum_horse_play_sound_yes = 0,
    enum_horse_play_sound_no,
}

public enum EuPhoneConfiguration
{
    enum_config_normal = 0,
    enum_config_medium,
    enum_config_smallphone,
    /// <summary>
    /// Being an alias of enum_config_normal, this compares equal to it and cannot have its own
    /// switch case.
    /// </summary>
    enum_HighConfiguration = enum_config_normal, // 旧名称
}

public enum EuJump
{
    enum_ready =    0,
    enum_jump,
    enum_default
}

public enum EuCurActiveUI
{
    enum_cur_active_ui_push = 0,
    enum_cur_active_ui_rotate,
    enum_cur_active_gravity_rotate,
    enum_cur_active_ui_jump,
    enum_cur_active_ui_control_select,
    enum_cur_active_ui_game_presentation,
    enum_cur_active_ui_use_addspeedtool,
}

public enum EuOperateDir
{
    enum_none = 0,
    enum_jump,
    enum_left,
    enum_right,
    enum_easy
}

public enum EuScence
{
    enum_scence_ui = 0,
    enum_scence_game,
    enum_default
}

public enum EuShiftNextScence
{
    enum_next_null = 0,
    enum_next_scence_ui,           
    enum_next_scence_game_ring,     
    enum_next_scence_game_linear    
}

public enum EuEnableUI
{
    enum_ui_main = 0,
    enum_ui_level,
    enum_ui_level_info,
    enum_ui_horse_select,
    enum_ui_update_horse,
    enum_ui_dailytask,
    enum_ui_offtime,
    enum_ui_firstpage,
    enum_ui_shop_dollar,
    enum_ui_shop_tool,

};

/// <summary>
/// Internal, so it cannot appear in the signature of a public member of a public type.
/// </summary>
internal enum EuHorseAnimationState
{
    enum_state_stay = 0,
    enum_state_walk,
    enum_state_jogging,
    enum_state_run,
    enum_state_jump,
    enum_state_left_collide,
    enum_state_right_collide,
    enum_state_default,
}

internal enum EuHorseSound
{
    enum_horse_walk = 0,
    enum_horse_run,
    enum_horse_jump,
    enum_horse_easy,
    enum_horse_jogging,
    enum_horse_default
}

public enum EuAudioType
{
    enum_type_btn_stone,
    enum_type_btn_wood,
    enum_type_update_equip_success,
    enum_type_turn_page,
    enum_type_gain_coin,
    enum_type_horse_sneeze,
    enum_type_horse_shake,
    enum_type_horse_look_up,
    enum_type_background_ui,
    enum_type_background_game,
    enum_type_ready_data,
    enum_type_match_win,
    enum_type_match_lose,
    enum_type_star,
    enum_type_reward,
    enum_type_player_cheer,
    enum_type_fly,
    enum_type_go,
    enum_type_warning_time,
    enum_type_easy,
    enum_type_wind,
    enum_type_wood_fall_ground,
    enum_type_wall_fall,
    enum_type_water,
    enum_type_skill,
    /// <summary>
    /// Equals 25, the number of sound entries before it.
    /// </summary>
    enum_type_default
}

/// <summary>
/// Shield is 1 and autoJump 2 here, but EuFirstWinTool has them the other way round, so a numeric
/// cast between the two enums swaps those tools.
/// </summary>
public enum EuTool
{
    enum_tool_addspeed,
    enum_tool_shield,
    enum_tool_autoJump
}

public enum EuToolName
{
    enum_obstHorizon,
    enum_obstVertical,
    enum_obstCross,
    enum_obstLongFence,
    enum_obstWater,
    enum_obstSand,

    enum_skillPower,
    enum_skillSpeed,
    enum_skillCoin,
    enum_shield,
    enum_autoJump,
    enum_magnet,

    /// <summary>
    /// These two obstacles follow the skill entries, so the skills keep numbers 6 to 11 and
    /// enum_default is 14.
    /// </summary>
    enum_obstLongWater,
    enum_obstWoodWall,

    enum_default
}

public enum EuTaskType
{
    /// <summary>
    /// Starting at -1 puts enum_tasktype_runalltheway at 0, which gives
    /// enum_task_across_all_barrier 6 and perfect jumps 7 as the trailing comments say;
    /// enum_tasktype_default is 8, and the old names below are aliases of existing values.
    /// </summary>
    enum_tasktype_notask = -1,
    enum_tasktype_runalltheway,
    enum_tasktype_jumpbar,
    enum_tasktype_collectcoins,
    enum_tasktype_gainaddspeedtool,
    enum_tasktype_completeontime,
    enum_tasktype_morethanrank,

    enum_task_across_all_barrier,   //6 第六个任务，通过全部障碍点
    enum_tasktype_perfectjumpnum,   //完美跳跃多少次 7
    enum_tasktype_default,
    // 旧名称
    enum_tasktype_racecompletion = enum_tasktype_runalltheway,
    enum_tasktype_makefault = enum_tasktype_jumpbar,
    enum_tasktype_getspeedup = enum_tasktype_gainaddspeedtool,
    enum_tasktype_rankonline = enum_tasktype_morethanrank,
    enum_tasktype_overcomefault = enum_task_across_all_barrier,
    enum_tasktype_fullscore = enum_tasktype_perfectjumpnum,
}

public enum ENUM_SKILL
{
    enum_Coin,
    enum_Stamina,
    enum_Speed,
    enum_Magnet,
    enum_Shield,
    enum_AutoJump,
    /// <summary>
    /// Equals the count of skills before it (6) and sizes CHorseSkill.m_arrFun, so it must stay
    /// last.
    /// </summary>
    enum_default
}

public enum ENUM_AI_OFF_DIREC
{
    enum_default = 0,
    enum_ai_to_Inner,
    enum_ai_to_outer,
}

public enum ENUM_OP_DIREC
{
    enum_op_left = 0,
    enum_op_forward,
    enum_op_right,
}

public enum EuFirstWinTool
{
    enum_tool_null = -1,
    enum_tool_addSpeed,
    enum_tool_autoJump,
    enum_tool_shield
}

public enum RES_MSG
{
    enum_have_deal = 0,
    enum_coin_not_enough,
    enum_level_not_enough,
    enum_star_not_enough,
    enum_man_level,
    enum_success
}

public enum EQUIP_NAME
{
    enum_equip_rein = 0,
    enum_equip_saddle,
    enum_equip_shoe,
    enum_equip_whip
}

public enum ItermType
{
	/// <summary>
	/// Values are explicit, so reordering the lines changes no number.
	/// </summary>
	NULL				= 0,
	FullEnergy			= 1,
	Oil					= 2,
	Autolanding			= 3,
	UnlimitedEnergy					= 4,
}

public enum NotificationType
{
    /// <summary>
    /// With NULL at -1, Energy starts at 0 and END equals 5, the count of real notification kinds.
    /// </summary>
    NULL = -1,
    Energy = 0,
    DailyReward,
    HintLogin,
    Maintenance,
    Sale,
    END
}

public interface IRewardCallBack
{
    void SaveRewardData(int taskItem);
}

// 按钮标识（BaseButton.m_iSign），取 UI_Sign 中对应的值
public enum btnEnum
{
    /// <summary>
    /// Values come from UI_Sign constants, so a change to a constant there renumbers the member
    /// here on the next build.
    /// </summary>
    enum_btn_ui_view = UI_Sign.HORSE_SELECT_UI_BACK,
    enum_btn_ui_pay = UI_Sign.HORSE_SELECT_UI_PAY,
    enum_btn_ui_store = UI_Sign.HORSE_SELECT_UI_STORE,
    enum_btn_ui_rein = UI_Sign.HORSE_SELECT_UI_REIN,
    enum_btn_ui_shoe = UI_Sign.HORSE_SELECT_UI_SHOE,
    enum_btn_ui_saddle = UI_Sign.HORSE_SELECT_UI_SADDLE,
    enum_btn_ui_whip = UI_Sign.HORSE_SELECT_UI_WHIP,
    enum_btn_ui_start = UI_Sign.HORSE_SELECT_UI_START,
    enum_btn_ui_left = UI_Sign.HORSE_SELECT_UI_LEFT,
    enum_btn_ui_right = UI_Sign.HORSE_SELECT_UI_RIGHT,
}

public enum EuControl
{
    enum_clickbtn_pause_restart = UI_Sign.PAUSE_UI_RESTART,
    enum_clickbtn_pause_resume = UI_Sign.PAUSE_UI_RESUME,
    enum_clickbtn_pause_quit = UI_Sign.PAUSE_UI_QUIT,
    enum_clickbtn_change_manual = UI_Sign.PAUSE_UI_MANUAL,
    enum_clickbtn_change_gravity = UI_Sign.PAUSE_UI_GRAVITY,
    enum_clickbtn_change_sensitive = UI_Sign.PAUSE_UI_SENSITIVE,
}

public enum EuGamingUIButtonSign
{
    enum_type_restart = UI_Sign.END_UI_RESTART,
    enum_type_next = UI_Sign.END_UI_NEXT,
    enum_type_back2mainmenu = UI_Sign.END_UI_QUIT,
    enum_type_go = UI_Sign.END_UI_GO,
    enum_type_touch = UI_Sign.TRANSITION_END_UI_TOUCH,
    enum_type_jump = UI_Sign.JUMP_OTHER_UI,
}

public enum EnumBtnSign
{
    enum_shopCancel = UI_Sign.OFFERTIME_UI_CANCEL,
    enum_shopPay = UI_Sign.OFFERTIME_UI_PAY,
    /// <summary>
    /// Nothing ties 260 and 261 to UI_Sign, so any UI_Sign constant with one of these numbers would
    /// compare equal to these signs.
    /// </summary>
    enum_uiConfirmBuyToolOK = 260,      // UI_Sign 中没有对应值
    enum_uiConfirmBuyToolCancel = 261,
}

public enum EuClickBtnSign
{
    choice_btn_gravity = UI_Sign.CONTROL_SELECT_UI_GRAVITY,
    choice_btn_manual = UI_Sign.CONTROL_SELECT_UI_MANUAL,
    btn_yes = UI_Sign.EXIT_UI_YES,      // 控制选择界面的 OK 也用它
    btn_moregames = UI_Sign.EXIT_UI_MOREGAMES,
    btn_no = UI_Sign.EXIT_UI_NO,
}

public enum SIGN_UI
{
    SIGN_DAILY_LOGIN_CLAIM = UI_Sign.DAILY_LOGIN_UI_CLAIM,
    SIGN_DAILY_LOGIN_CANCEL = UI_Sign.DAILY_LOGIN_UI_CANCEL,
    SIGN_REWARD_CONFIRM_OK = UI_Sign.REWARD_CONFIRM_UI_OK,
    /// <summary>
    /// 262 continues the literals 260 and 261 used in EnumBtnSign.
    /// </summary>
    SIGN_ENDGAME_FULLSCREEN = 262,      // UI_Sign 中没有对应值
}
