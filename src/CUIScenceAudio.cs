/*
 * Owns the menu screen's audio. On wake it makes itself the shared instance and starts the looping
 * background music, either at once if the fake loading screen is already over or five seconds
 * later. The LoadAudioSource override fills the clip fields from Resources. PlaySound maps each
 * audio type to a game object and clip, gated by the sound and music settings, and StopSound halts
 * the horse and music sources.
 */
using UnityEngine;

public class CUIScenceAudio : CAudio
{
    /// <summary>
    /// Holds the most recently woken instance; only that same instance clears it when destroyed.
    /// </summary>
    public static CUIScenceAudio instance;

    public GameObject oBtnWood;                 //按钮响声
    public GameObject oBtnUpdateEquipSuccess;   //强化装备成功
    public GameObject oBtnTurnPage;             //翻页

    public GameObject oHorseSneeze;             //马打喷嚏的声音
    public GameObject oHorseShake;              //马摆头的声音
    public GameObject oBackgroundUI;            //背景乐
    public GameObject oHorseEasy;               //马伏枥的声音



    private AudioClip apBtnWood;
    private AudioClip apUpdateEquipSuccess;
    private AudioClip apTurnPage;
    private AudioClip apHorseSneeze;
    private AudioClip apHorseShake;
    private AudioClip apBackgroundUI;
    private AudioClip apHorseEasy;
    private AudioClip apScream2;


    // Use this for initialization
    void Awake()
    {
        SetAudioSource();
        instance = this;

        //延时播放背景音乐，5秒 的时候，伪Loading界面已经差不多关闭了
        if (Platform.bWaitFakeLoadingOver)
        {
            PlayerBackgroundSound();
        }
        else
        {
            // Invoke finds the method by its name string, so renaming PlayerBackgroundSound would
            // silently stop the delayed music without a compile error.
            this.Invoke("PlayerBackgroundSound", 5.0f);
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    void PlayerBackgroundSound()
    {
        if (CFileData.bMusic)
            PlaySound(EuAudioType.enum_type_background_ui);
    }


    void OnDestroy()
    {
        // Only the current instance clears the static, so destroying an older copy after a newer
        // one has woken leaves the newer reference in place.
        if (instance == this)
        {
            instance = null;
        }
    }

    protected override void LoadAudioSource()
    {
        LoadAudioClip();
    }

    private void LoadAudioClip()
    {
        // The as cast yields null when the asset is missing or is not an AudioClip, so a bad path
        // shows up only when that sound is played.
        apBtnWood = Resources.Load("Audio/button2") as AudioClip;
        apUpdateEquipSuccess = Resources.Load("Audio/levelup") as AudioClip;
        apTurnPage = Resources.Load("Audio/page") as AudioClip;
        apHorseSneeze = Resources.Load("Audio/sneeze") as AudioClip;
        apHorseShake = Resources.Load("Audio/head") as AudioClip;
        apBackgroundUI = Resources.Load("Audio/ui_menu") as AudioClip;
        apHorseEasy = Resources.Load("Audio/scream") as AudioClip;
        apScream2 = Resources.Load("Audio/scream2") as AudioClip;
    }

    public override void PlaySound(EuAudioType audioType)
    {

        // Every effect obeys the sound setting; background music is exempt here because the music
        // setting is checked in its own case below.
        if (!CFileData.bSound && audioType != EuAudioType.enum_type_background_ui)
            return;

        switch (audioType)
        {
            case EuAudioType.enum_type_btn_stone:
                PlayClip(oBtnStone, apBtnStone, false, 1f);
                break;

            case EuAudioType.enum_type_btn_wood:
                PlayClip(oBtnWood, apBtnWood, false, 1f);
                break;

            case EuAudioType.enum_type_update_equip_success:
                PlayClip(oBtnUpdateEquipSuccess, apUpdateEquipSuccess, false, 1f);
                break;

            case EuAudioType.enum_type_turn_page:
                PlayClip(oBtnTurnPage, apTurnPage, false, 1f);
                break;

            case EuAudioType.enum_type_gain_coin:
                PlayClip(oGainCoin, apGainCoin, false, 0.6f);
                break;

            case EuAudioType.enum_type_horse_sneeze:
                //喷嚏如果还没开始，那么就立即开始 
                if (oHorseSneeze.audio.time > 0)
                    return;

                // The pitch is set on the sneeze object's source and stays at 0.85 for anything
                // else played through it.
                oHorseSneeze.audio.pitch = 0.85f;
                PlayClip(oHorseSneeze, apHorseSneeze, false, 0.8f);
                break;

            case EuAudioType.enum_type_horse_shake:
                PlayClip(oHorseShake, apHorseShake, false, 1f);
                break;

            case EuAudioType.enum_type_easy:
                PlayClip(oHorseEasy, apHorseEasy, false, 1f);
                break;

            case EuAudioType.enum_type_background_ui:
                if (!CFileData.bMusic)
                    return;
                PlayClip(oBackgroundUI, apBackgroundUI, true, 1f);
                break;

            case EuAudioType.enum_type_horse_look_up:
                // This reuses the shake object's source, so stopping the shake type also stops
                // this scream.
                PlayClip(oHorseShake, apScream2, false, 1f);
                break;
        }


    }

    public override void StopSound(EuAudioType euAudio)
    {
        // Only these four types can be stopped; any other type falls through and keeps playing.
        switch (euAudio)
        {
            case EuAudioType.enum_type_horse_sneeze:
                oHorseSneeze.audio.Stop();
                break;

            case EuAudioType.enum_type_horse_shake:
                oHorseShake.audio.Stop();
                break;

            case EuAudioType.enum_type_easy:
                oHorseEasy.audio.Stop();
                break;

            case EuAudioType.enum_type_background_ui:
                oBackgroundUI.audio.Stop();
                break;

        }
    }
}
