/*
 * Holds the horse sound clips in static fields so any script can read them without an instance.
 * They stay null until LoadRaceHorseAudioClip runs, which the race scene's audio player calls in
 * its Awake.
 */
using UnityEngine;

public class CRacingHorseAudioClip : MonoBehaviour 
{
	public static AudioClip apHorseWalk;//* ~马走音
	public static AudioClip apHorseRun;//* ~马跑音
	public static AudioClip apHorseJump;//* ~马跳音
	public static AudioClip apHorseEasy;//* ~轻松跑
	public static AudioClip apHorseJogging;//* ~慢跑
	
	public static void LoadRaceHorseAudioClip()
	{
		apHorseWalk = Resources.Load("Audio/walk") as AudioClip;
		apHorseRun = Resources.Load("Audio/run4") as AudioClip;
		apHorseJump = Resources.Load("Audio/jump") as AudioClip;
		apHorseEasy = Resources.Load("Audio/scream2") as AudioClip;
		apHorseJogging = Resources.Load("Audio/run2") as AudioClip;
	}
	
}
