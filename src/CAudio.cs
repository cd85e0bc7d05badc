/*
 * Base class for scene audio. It loads the shared button and coin clips and then calls
 * LoadAudioSource so a subclass can load its own clips. PlaySound and StopSound do nothing here
 * and are overridden per scene.
 */
using UnityEngine;

public class CAudio : MonoBehaviour {
	public GameObject oBtnStone;
	public GameObject oGainCoin;
	
	protected AudioClip apBtnStone;
	protected AudioClip apGainCoin;

	protected void SetAudioSource()
	{
		apBtnStone = Resources.Load("Audio/button1") as AudioClip;
		apGainCoin = Resources.Load("Audio/gold") as AudioClip;
		LoadAudioSource();
	}
	
	protected virtual void LoadAudioSource()
	{
		
	}
	
	public virtual void PlaySound(EuAudioType audioType)
	{
	}
	
	public virtual void StopSound(EuAudioType euAudio)
	{
		
	}

	public void PlayClip(GameObject obj, AudioClip ap, bool bLoop, float volume)
	{
		obj.audio.volume = volume;
		obj.audio.Stop();
		obj.audio.clip = ap;
		obj.audio.loop = bLoop;
		obj.audio.Play();
	}
}
