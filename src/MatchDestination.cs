/*
 * Places the finish marker for the chosen level, keeps its line and flag hidden until
 * ShowDestinationLine is called, and ranks horses as they touch it. Awake caches the FinishLine
 * and FinishFlag children and builds a per-horse arrival table. Start picks a placement method by
 * the level's site type and runs it once. Collisions count only while the race is running and only
 * once a horse's total run length reaches the match length.
 */
using UnityEngine;

public class MatchDestination : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; OnDestroy clears it only if it still points here.
	/// </summary>
	public static MatchDestination instance; 	//目標單例
	//目标声音
	private CAudio m_oAudio;
	
	private GameObject oDesLine;		//目的线的Object
	private GameObject oDesFlag;		//目的终点的Object
	
	private DelegateSetDesLinePos setDesLinePos;
	
	private int rankCount = 0;			//记录名次的计数器
	/// <summary>
	/// Indexed by horse id, so ids must fall within 0..6 given the size of 7 set in Awake.
	/// </summary>
	private bool[] arrHorseFirstArriveDestination;	//记录每匹马是否第一次到达终点
	private bool bPlayFirstSound = true;				//第一人产生的声音，由于时锁变量，以防止有触发的条件
	
	//负责获取场景中各项组件
	void Awake()
	{
		instance = this;
		
		Transform[] childsDes = GetComponentsInChildren<Transform>();
		for(int i=0,length=childsDes.Length;i<length;++i)
		{
			if(childsDes[i].name.Equals("FinishLine"))
			{
				this.oDesLine = childsDes[i].gameObject;
				this.oDesLine.active = false;
			}
			else if(childsDes[i].name.Equals("FinishFlag"))
			{
				this.oDesFlag = childsDes[i].gameObject;
				this.oDesFlag.SetActiveRecursively(false);
			}
		}
		int horseNum = 7;
		arrHorseFirstArriveDestination = new bool[horseNum];
		for(int i=0;i<horseNum;i++)
		{
			arrHorseFirstArriveDestination[i] = false;
		}
	}
	
	//显示终点的标志旗帜和视线
	public void ShowDestinationLine()
	{
		this.oDesFlag.SetActiveRecursively(true);
		this.oDesLine.active = true;
	}
	
	void OnDestroy()
	{
		if(instance == this)
		{
			instance = null;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		m_oAudio = CGameScenceAudio.m_oInstance;
		
		// Unknown site types fall back to ring placement.
		switch(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite)
		{
		case EuSiteType.enum_sitetype_line:
		case EuSiteType.enum_sitetype_lineAI:
			setDesLinePos = new DelegateSetDesLinePos(SetDesPosLineSite);
			break;
		case EuSiteType.enum_sitetype_ring:
			setDesLinePos = new DelegateSetDesLinePos(SetDesPosRingSite);
			break;
		default:
			setDesLinePos = new DelegateSetDesLinePos(SetDesPosRingSite);
			break;
		}	
		setDesLinePos();
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(GameLogic.m_euRaceState != EuRaceState.racing)
		{
			return;
		}
		
		int index = -1;
		
		// Layer 26 colliders are read through AiHorse and layer 21 through CPlayer; any other
		// layer leaves index at -1 and is ignored.
		if(other.gameObject.layer == 26)
		{
			index = other.gameObject.GetComponent<AiHorse>().m_objHorse.m_oHorseEntity.m_iId;
		}
		else if(other.gameObject.layer == 21)
		{
			index = other.gameObject.GetComponent<CPlayer>().m_objHorse.m_oHorseEntity.m_iId;
		}
		
		if(index != -1)
		{
			// A crossing before the full distance is run returns without ranking the horse.
			if(GameLogic.instance.m_InstanHorse.m_arrHorse[index].m_fTotalRunLength >= LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength)
			{
				GameLogic.instance.m_InstanHorse.m_arrHorse[index].m_euRaceState = EuRaceState.raceEnd;
			}
			else
			{
				return;
			}
		}
		else
		{
			return;
		}
		
		
		//设置马的排名
		if(!arrHorseFirstArriveDestination[index])
		{
			rankCount ++;
			GameLogic.instance.m_InstanHorse.m_arrHorse[index].m_iRank = rankCount;
			arrHorseFirstArriveDestination[index] = true;
		}
		
		//播放第一名声音
		if(bPlayFirstSound && index == CommonData.m_AiCount)
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_player_cheer);
			bPlayFirstSound = false;
		}
	}
	
	//确定在五角星场景的终点位置
	private void SetDesPosRingSite()
	{
		CPosSet posSet = CPosSet.GetInstance();
		// Records are 12 floats each: a match length of 1000 gives (1040 % 1200) * 0.2 = 208,
		// times 12 = 2496, so x comes from entry 2500 and z from 2501.
		int desIndex = (int)((LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength + 40)%1200*0.2f);
		desIndex *= 12;
		Vector3 desVec3 = Vector3.zero;
		desVec3.x= posSet.arrToolPos[desIndex+4];
		desVec3.y = 2.5f;
		desVec3.z = posSet.arrToolPos[desIndex+5];

		transform.position = desVec3;
		
		float angle;
		Vector3 vectem;
		Quaternion q1;
		if(Mathf.Abs(transform.position.z) > CommonData.m_fHalfStraFieldLen)
		{
			angle= Quar.CalculateAngle(transform.position.x, transform.position.z);
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y - angle, transform.eulerAngles.z);
			if(transform.position.z < 0)
			{
				vectem = transform.eulerAngles;
				vectem.y -= 180;
				transform.eulerAngles = vectem;
			}
		}
		else
		{
			if(transform.position.x < 0)
			{
				q1 = Quaternion.Euler(transform.eulerAngles.x, 180, transform.eulerAngles.z);
				transform.rotation = q1;
			}
		}
	}
	
	//确定在直线型场景的终点位置
	private void SetDesPosLineSite()
	{
		float fTem =2.0f;
		// z is the match length minus 91, so a length of 500 puts the line at z = 409.
		transform.position  = new Vector3(121,0,LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sMatchLength + CommonData.BEGIN_POS_LINE_SITE + fTem);
	}
	
	private delegate void DelegateSetDesLinePos();
}
