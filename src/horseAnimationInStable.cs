/*
 * Drives one stable horse's idle animations and its reaction to touch. Init and InitOtherData must
 * be called first to supply the horse id, the audio source and the screen rectangle that counts as
 * touching the horse. Update acts only while this horse is behind the open door, at least 0.5 s
 * after the door opened, with stable sounds enabled. A touch queues a head-nod animation with
 * sounds; otherwise the horse switches randomly between breathing and head-shaking. When the door
 * is closed or shows another horse, its animation stops.
 */
using UnityEngine;

public class horseAnimationInStable : MonoBehaviour
{

	private const float INTERVAL_PLAY = 4.0f;
	private CAudio m_oAduio;
	private ShiftHorseOp m_oShiftHorse;
	private int m_iID;
	
	private string strShakeHeadUD 					= "ShakeHeadUD";
	private string strShakeHeadLR 					= "ShakeHeadLR";
	private string strBreath 						= "Breath";
	
	private bool bPlayAnim;
	
	/// <summary>
	/// Screen-pixel rectangle, compared directly against touch and mouse positions.
	/// </summary>
	private Rect m_rectTouchRangeOfHorseInStable;
	private float fLastTouchTime 					= 0;
	private bool bTransite 							= true;
	public static bool bPlaySound 					= false;
	
	private bool bPlayBreathAnim 					= true;
	private int iBreathAnimTime 					= 0;
	private float fPlayBreathTime 					= 0.0f;
		
	// Use this for initialization
	public void Init(int id)
	{
		m_oAduio = CUIScenceAudio.instance;
		m_iID = id;
	}
	
	public void InitOtherData(Rect rectRange)
	{
		m_rectTouchRangeOfHorseInStable = rectRange;
	}
	
	void Start ()
	{
		animation[strShakeHeadUD].speed 			= 0.6f;
		animation[strShakeHeadLR].speed 			= 0.8f;
		animation[strBreath].speed 					= 1.5f;

		m_oShiftHorse								= ShiftHorseOp.GetInstance();
	}

	// Update is called once per frame
	void Update ()
	{
		if( m_oShiftHorse.GetHorseIdInCurDoor() == m_iID && m_oShiftHorse.bHaveOpenDoor)
		{
			if((Time.time - m_oShiftHorse.fStartOpenDoorTime) < 0.5f)
			{
				return;
			}
			
			//声音关闭直接返回
			if(CFileData.g_euHorseSound != EuPlaySoundInStable.enum_horse_play_sound_yes)
			{
				return;
			}
			
			// Runs before the touch check, so a touch detected in this frame starts the nod on the
			// next frame.
			PlayMySelfAnimation();

			//touch horse
			if(bTouchHorse() && !animation.IsPlaying(strShakeHeadUD))
			{
				fLastTouchTime = Time.time;
				bTransite = true;
			}
			
			fPlayBreathTime -= Time.deltaTime;
			
			//正在
			if(animation.IsPlaying(strShakeHeadUD) && (animation[strShakeHeadUD].normalizedTime < 0.8f))
			{
				// Between 45% and 80% of the nod, the sneeze sound is requested every frame; idle
				// choices wait until the nod is past 80%.
				if(animation[strShakeHeadUD].normalizedTime > 0.45f)
				{
					m_oAduio.PlaySound(EuAudioType.enum_type_horse_sneeze);
				}
				
				bPlayAnim = false;
			}
			else
			{
				// A new idle animation is picked when a breath's 2–3 s timer has at most 0.3 s
				// left, or when a head shake is past 80%.
				if(bPlayBreathAnim && fPlayBreathTime <= 0.3f)
				{
					bPlayAnim = true;
				}
				else if(!bPlayBreathAnim 
						&& animation.IsPlaying(strShakeHeadLR) 
						&& animation[strShakeHeadLR].normalizedTime > 0.8f)
				{
					bPlayAnim = true;
				}
				
				if(bPlayAnim)
				{
					// With integers, Random.Range(0, 2) returns 0 or 1, so breath and shake are
					// equally likely; Random.Range(2, 4) returns 2 or 3 seconds.
					if(Random.Range(0, 2) == 1)
					{
						fPlayBreathTime = Random.Range(2, 4);
						bPlayBreathAnim = true;
					}else{
						bPlayBreathAnim = false;
					}
				}
			}
		}
		else
		{
			animation.Stop();
			// Set so an idle animation starts at once the next time this horse's door is open.
			bPlayAnim = true;
		}

		if(!m_oShiftHorse.bHaveOpenDoor)
		{
			m_oAduio.StopSound(EuAudioType.enum_type_horse_look_up);
			m_oAduio.StopSound(EuAudioType.enum_type_horse_sneeze);
		}
	}

	private bool bTouchHorse()
	{
		// One-second cooldown after each accepted touch.
		if(Time.time - fLastTouchTime < 1.0f)
		{
			return false;
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			// On Android, any frame whose first touch lies inside the area counts; on other
			// platforms only a left-button release inside it counts.
			if(Input.touchCount > 0)
			{
				if(IsInArea(Input.touches[0].position))
				{
					return true;
				}
			}
		}
		else
		{
			if(IsInArea(Input.mousePosition) && Input.GetMouseButtonUp(0))
			{
				return true;
			}
		}
		
		return false;
	}
	
	private bool IsInArea(Vector2 vtPoint)
	{
		// Strict comparisons, so points exactly on the edge do not count.
		return vtPoint.x > m_rectTouchRangeOfHorseInStable.xMin 
			&& vtPoint.x < m_rectTouchRangeOfHorseInStable.xMax 
			&& vtPoint.y > m_rectTouchRangeOfHorseInStable.yMin 
			&& vtPoint.y < m_rectTouchRangeOfHorseInStable.yMax;
	}
	
	private void PlayMySelfAnimation()
	{
		//被点击触
		if(bTransite)
		{
			// Returns right after this, so no idle choice is made in the frame the nod starts.
			animation.CrossFade(strShakeHeadUD);
			m_oAduio.PlaySound(EuAudioType.enum_type_horse_look_up);
			bTransite = false;
			bPlayAnim = false;
			return;
		}

		if(!bPlayAnim)
		{
			return;
		}
		
		if(bPlayBreathAnim)
		{
			animation.CrossFade(strBreath);
		}
		else
		{
			animation.CrossFade(strShakeHeadLR);
		}
		
		bPlayAnim = false;
	}

	
}
