/*
 * Scrolls a speed-line overlay whose alpha rises as the player's horse nears top speed. It starts
 * the wind sound when speed crosses the show threshold and stops it when speed falls back below.
 */
using UnityEngine;

public class speedLine : MonoBehaviour {
	private CAudio m_oAudio;
	private float fOffsetStep;
	private float fTextureOffsetX;
	public float speed;
	public Renderer wave;
	private CHorse player;
	public float aph;
	private Color colorWave;
	private static bool bPlayWind = true;
	private float fOffSet;
	private float fAlphaFactor;
	// Use this for initialization
	void Start () {
		player = CPlayer.m_oInstance.m_objHorse;
		wave = gameObject.renderer;
		colorWave = wave.material.color;
		m_oAudio = CGameScenceAudio.m_oInstance;
	}
	void Update () {
		if (player.m_fCurSpeed > CPlayer.m_oInstance.fShowLineEffectSpeed)
		{
			if (bPlayWind) {
				m_oAudio.PlaySound(EuAudioType.enum_type_wind);
				bPlayWind=false;
			}
			// Alpha is full only at max speed. At 95% of max the factor is 1 - 0.05×10 = 0.5; at
			// 90% or below, Lerp clamps it to 0.
			fAlphaFactor=1-(1-player.m_fCurSpeed/player.m_oHorseEntity.m_fMaxSpeed)*10;
			aph=Mathf.Lerp(0,1,fAlphaFactor);
			colorWave.a=aph;
			wave.material.color=colorWave;
			fOffsetStep=player.m_fCurSpeed/15f*Time.deltaTime;
			fTextureOffsetX+=-fOffsetStep;
			if(fTextureOffsetX>1){
				fTextureOffsetX--;
			}else if(fTextureOffsetX<-1){
				fTextureOffsetX++;
			}
			wave.material.mainTextureOffset=new Vector2(fTextureOffsetX,0);

		}
		else{
			// The flag is static and shared by every instance. Below the threshold, the wind is
			// stopped on every frame.
			bPlayWind=true;
			m_oAudio.StopSound(EuAudioType.enum_type_wind);

		}
	}
}
