/*
 * Runs in an intermediate scene. On Start it loads the scene chosen beforehand in the static
 * g_euShiftNextScence, then unlocks and re-enables UI switching.
 */
using UnityEngine;

public class ShiftToNextScence : MonoBehaviour
{
	public static EuShiftNextScence g_euShiftNextScence;

	// Use this for initialization
	void Start ()
	{
		switch(g_euShiftNextScence)
		{
		case EuShiftNextScence.enum_next_scence_ui:
			{
				Application.LoadLevel("StartScence");
				// Only the UI destination also records the current scene and clears
				// UiOfferTime.bWrapHorseData.
				CommonData.euCurScence = EuScence.enum_scence_ui;
				UiOfferTime.bWrapHorseData = false;
			}break;
		case EuShiftNextScence.enum_next_scence_game_linear:
			{
				Application.LoadLevel("DirectFarmScence");
			}break;
		case EuShiftNextScence.enum_next_scence_game_ring:
			{
				Application.LoadLevel("GameScence");
			}break;
		case EuShiftNextScence.enum_next_null:
			{
				
			}break;
		}
		
		// Runs for every choice, including enum_next_null, which loads nothing.
		ShiftUiWithBackground.g_bLockUI = false;
		ShiftUiWithBackground.g_bEnableShift = true;
	}
	
}
