/*
 * Draws a race mini-map on which each horse marker moves from x 0.2 to 0.8 in proportion to its
 * run length over the level's match length. Update refreshes the markers every 0.5 seconds and
 * checks, once per race, whether the player horse (index m_AiCount) is within 100 units of the
 * finish, which shows the destination line and plays a warning sound for 3 seconds.
 */
using UnityEngine;

public class UiSmallMap : MonoBehaviour
{
	private const float REFRESH_FACTOR = 0.5f;

	public static UiSmallMap instance;

	private CAudio m_oAudio;

	public GameObject objFinishLine;

	public GameObject oFinishFlag;

	private GameObject objFlag;

	private GameObject[] arrHorseInMap;

	private bool bFlagState;

	private bool bDisableFlag;

	private bool bEnableFlag;

	private bool bStopCheck;

	private float fLength;

	private float curLapLength;

	private float fRefreshTime;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Start()
	{
		m_oAudio = CGameScenceAudio.m_oInstance;
		// AI markers fill slots 0 to m_AiCount-1 and the scene's "player" child takes slot
		// m_AiCount; RefreshHorseInMapPos reads all m_iHorseCount slots, so every one must be
		// filled here.
		arrHorseInMap = new GameObject[CommonData.m_iHorseCount];
		for (int i = 0; i < CommonData.m_AiCount; i++)
		{
			arrHorseInMap[i] = Object.Instantiate(Resources.Load("aiHorseInMap", typeof(GameObject))) as GameObject;
			arrHorseInMap[i].transform.parent = base.transform;
			arrHorseInMap[i].transform.localPosition = new Vector3(0.2f, 0.055f, 1f);
		}
		// Iterating a Transform walks its direct children, so "player" and "vectoryflag" must sit
		// directly under this object.
		foreach (Transform child in base.gameObject.GetComponentInChildren<Transform>())
		{
			if (child.gameObject.name.Equals("player"))
			{
				arrHorseInMap[CommonData.m_AiCount] = child.gameObject;
				arrHorseInMap[CommonData.m_AiCount].transform.localPosition = new Vector3(0.2f, 0.055f, 2f);
			}
			else if (child.gameObject.name.Equals("vectoryflag"))
			{
				objFlag = child.gameObject;
			}
		}
	}

	private void Update()
	{
		fRefreshTime -= Time.deltaTime;
		if (fRefreshTime < 0f)
		{
			RefreshHorseInMapPos();
			EnableFlag();
			fRefreshTime = REFRESH_FACTOR;
		}
	}

	private void DisableFlagAfterRacing()
	{
		if (bFlagState)
		{
			return;
		}
		// Once the race is running, the flag is hidden 3 seconds later; bFlagState keeps this from
		// being scheduled again.
		if (GameLogic.m_euRaceState == EuRaceState.racing)
		{
			bDisableFlag = true;
			bFlagState = true;
		}
		if (bDisableFlag)
		{
			Invoke("DisableFlag", 3f);
			bDisableFlag = false;
		}
	}

	private void DisableFlag()
	{
		objFlag.SetActiveRecursively(state: false);
	}

	private void EnableFlag()
	{
		// bStopCheck makes this fire once: for a 1000-unit match it triggers when the player's run
		// length passes 900.
		if (!bStopCheck && !bEnableFlag && LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength - GameLogic.instance.m_InstanHorse.m_arrHorse[CommonData.m_AiCount].m_fTotalRunLength < 100)
		{
			bEnableFlag = true;
			bStopCheck = true;
			MatchDestination.instance.ShowDestinationLine();
			m_oAudio.PlaySound(EuAudioType.enum_type_warning_time);
			Invoke("StopWarningSoundAfterFiveSec", 3f);
		}
	}

	private void StopWarningSoundAfterFiveSec()
	{
		m_oAudio.StopSound(EuAudioType.enum_type_warning_time);
	}

	private void RefreshHorseInMapPos()
	{
		for (int i = 0; i < CommonData.m_iHorseCount; i++)
		{
			Vector3 localPosition = arrHorseInMap[i].transform.localPosition;
			localPosition.x = GetMapPos(GameLogic.instance.m_InstanHorse.m_arrHorse[i].m_fTotalRunLength);
			// Negative run lengths would map left of the start, so x is held at 0.2.
			if (localPosition.x < 0.2f)
			{
				localPosition.x = 0.2f;
			}
			arrHorseInMap[i].transform.localPosition = localPosition;
		}
	}

	private float GetMapPos(int length)
	{
		// For a 1000-unit match and 500 run, 500 × 0.6 / 1000 = 0.3, giving x 0.5; lengths past
		// the finish stay at 0.8.
		float mapOffset = (float)length * 0.6f / (float)LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength;
		if (mapOffset > 0.6f)
		{
			mapOffset = 0.6f;
		}
		return mapOffset + 0.2f;
	}
}
