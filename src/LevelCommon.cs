/*
 * Holds shared constants for the level-select UI: two resource paths, two integers named page and
 * count, lock and unlock names, and page-switch animation names.
 */
using UnityEngine;

public class LevelCommon
{
	public const string strInstatiateUnlockUI = "UI/UI_Level/UnlockLevelUI";
	public const string strInstatiatePath = "UI/UI_Level/level_select";
	public const int page = 10;
	public const int count = 6;
	public const string LEVEL_LOCK = "level_lock";
	public const string LEVEL_UNLOCK = "level_unlock";
	public const string LEVEL_PROPAGE_ANIMATION = "LevelPageDisappear";
	public const string LEVEL_NEXTPAGE_ANIMATION = "LevelPageShow";
}
