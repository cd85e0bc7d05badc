/*
 * Places a level's obstacles and pickups on the track from per-type object pools as the run moves
 * forward, and finds the nearest obstacle ahead of the player. InitData reads the level's layout
 * file into per-lap node lists, builds one pool per prefab and runs the first refresh. Each later
 * CreateToolFromPool call returns objects that are behind the player to their pools and pops
 * objects for the next section, using the ring-track or straight-track methods chosen once per
 * level. Live objects sit in one hashtable keyed by lap digit plus node index, which the obstacle
 * search, coin attraction and returns all read. iRefreshIndex is the shared cursor: each refresh
 * advances it by one, and two refreshes cover one lap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CManagerPool {
    /// <summary>
    /// One node list per lap, filled in file order; a node's position in its list is the index half
    /// of its live-object key, so a list must not be reordered while its objects are live.
    /// </summary>
    private List<Node>[] arrList; 

	/// <summary>
	/// Prefab names under Resources/Tool; a type's pool is read at index (int)toolName, so this
	/// order must follow the EuToolName values.
	/// </summary>
	private string[] arrToolName = new string[]{"ObstacleHorizon", "ObstacleVertical","ObstacleCross","ObstacleLongFence","ObstacleWater","ObstacleSand", "addPower", "addSpeed", "addCoin",
        "shield","autoJump","magnet","ObstacleLongWater","ObstacleWoodWall"};
    
    //name order enum
    protected CToolPool[] arrToolPool;
    
    /// <summary>
    /// Created eagerly and reached through GetInstance; the private constructor does nothing, so
    /// InitData must run before any other call.
    /// </summary>
    public static CManagerPool instance = new CManagerPool();
    
    private CPosSet oPosSet;
    
	/// <summary>
	/// Height for pickups that float above an obstacle in a combination code or come from a top
	/// code (21-26).
	/// </summary>
	private float fToolJumpHeight = 3.0f;
    /// <summary>
    /// Height for pickups placed alone with codes 11-16; obstacles are placed at height 0.
    /// </summary>
    private float fNormalHeight = 1.7f;
    
    private delegate void DelegateCreateToolFromPool();
    /// <summary>
    /// Set by InitDelegateFunction to the ring or straight refresh; it stays null until InitData
    /// has run.
    /// </summary>
    private DelegateCreateToolFromPool delegateCreateToolFromPool;
    private delegate GameObject DelegateFindNearPosOfObs(Vector3 playForward, Vector3 playPos, out EuToolName toolName);
    private DelegateFindNearPosOfObs delegateFindNearPosOfObs;

    private delegate void DelegateSetEulerAngles(EuToolName toolName, ref GameObject oTmpTool);
    /// <summary>
    /// Chooses how a freshly popped object is rotated; the straight-track choice leaves the
    /// rotation unchanged.
    /// </summary>
    private DelegateSetEulerAngles delegateSetEulerAngles;
    
    private CManagerPool() {        
	}
	
	public static CManagerPool GetInstance() {		
        return instance;	
    }

    /// <summary>
    /// Loaded only when the level snows or uses scene 4, and null otherwise, so ChangeSnowTexture
    /// is called only in that case.
    /// </summary>
    private Texture textureWallOrWaterSnow, textureSnow;
    /// <summary>
    /// Keys gathered while Keys is being enumerated and removed afterwards, because removing from a
    /// Hashtable during foreach invalidates the enumerator.
    /// </summary>
    private List<string> readyRemovyKey;//移除已经被返回到对象池的物体  
    /// <summary>
    /// Live objects keyed by lap digit plus node index, e.g. lap 2 node 17 gives "217"; parsing
    /// reads the first character as the lap, which holds because there are 5 laps (0-4).
    /// </summary>
    private Hashtable hashtabUsingGameObject;  
    private GameObject oToolParent;
    /// <summary>
    /// Lap = iRefreshIndex / 2; it rises by one per refresh until it reaches 10, after which
    /// refreshes only return objects.
    /// </summary>
    private int iRefreshIndex;//0~总圈数
    private int m_iTotalLap;
    /// <summary>
    /// arrToolPos stores x and z in pairs, so a node index i is usable only while i + 1 is below
    /// this length.
    /// </summary>
    private int iToolPosLength;
    /// <summary>
    /// Line and lineAI sites get the straight-track methods; ring and every other site type get the
    /// ring methods.
    /// </summary>
    private void InitDelegateFunction() {
        switch(LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite) {
            case EuSiteType.enum_sitetype_line:
            case EuSiteType.enum_sitetype_lineAI:
                  delegateSetEulerAngles = SetEulerAnglesLineSite;
                  delegateCreateToolFromPool = CreateToolFromPoolInLineSite;
                  break;
            case EuSiteType.enum_sitetype_ring:
                  delegateSetEulerAngles = SetEulerAngles;
                  delegateCreateToolFromPool = CreateToolFromPoolInRingSite;
                  break;
            default:
                  delegateSetEulerAngles = SetEulerAngles;
                  delegateCreateToolFromPool = CreateToolFromPoolInRingSite;
                  break;
        }
    }
    /// <summary>
    /// Order matters: the position set must be loaded and the delegates set before CloneTool,
    /// because CloneTool ends with the first refresh, which reads both.
    /// </summary>
    public void InitData() {
        oPosSet = CPosSet.GetInstance();
        oPosSet.InitData();
        iToolPosLength = oPosSet.arrToolPos.Length;
        InitDelegateFunction();
        if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].bSnowing || LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexScence == 4) {
            textureSnow = Resources.Load("Texture/other_snow") as Texture;
            textureWallOrWaterSnow = Resources.Load("Texture/water_wall_snow") as Texture;
        }
        else {
            textureSnow = null;
            textureWallOrWaterSnow = null;
        }

        // Resetting the cursor and the lap lists lets a new run start again from lap 0 with no
        // nodes left over.
        iRefreshIndex =  0;
        m_iTotalLap = 5;
        arrList = new List<Node>[m_iTotalLap];          
        for (int i = 0; i < m_iTotalLap; i++) {
            arrList[i] = new List<Node>();
        }
		
		arrToolPool = new CToolPool[arrToolName.Length];
		for (int i = 0;i < arrToolName.Length; i++) {
			arrToolPool[i] = new CToolPool(("Tool/" + arrToolName[i]));
		}
		
		readyRemovyKey = new List<string>();
		hashtabUsingGameObject = new Hashtable();		
		// A new parent object is created on every call, and each placed object is parented under
		// it so InactiveAllGameObject can hide them all together.
		oToolParent = new GameObject("toolParent");
		oToolParent.transform.position = Vector3.zero;
		// Re-enables the nearest-obstacle search, which InactiveAllGameObject turns off.
		bInactiveAllGameObject = true;
        CloneTool();
        
	}


    /// <summary>
    /// Reads the layout text, turns each number into nodes through ParaseData, then places the
    /// first section.
    /// </summary>
    private void CloneTool() {
        bool bInLineSite = false;
        if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_line 
            || LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite == EuSiteType.enum_sitetype_lineAI) {          
            bInLineSite = true;    
        }                

        // Level number N reads levelTool_(N + 1), so level 0 uses levelTool_1.
        string levelTool = "Data/LevelToolData/levelTool_" + (ChooseLevel.m_iLevelNum + 1);
        TextAsset oTextAsset = (Resources.Load(levelTool) as TextAsset);
        string stringTextAsset = oTextAsset.text;
        // The text is copied into a string before the asset is unloaded, so the parsing below does
        // not depend on the asset.
        Resources.UnloadAsset(oTextAsset);
        oTextAsset = null;
        // Segments are separated by '|'; the loop stops before the last segment, which is whatever
        // follows the final '|'.
        string[] arr = stringTextAsset.Split('|');
        int iLapLimit = 30;
        int iLap;
        int index;
        int data;
        int min;

        for (int i = 0; i < arr.Length - 1; i++) {
            string[] oneLap = arr[i].Split(',');
            // At most 30 entries are read per segment, which is 5 laps of 6 columns each; extra
            // entries are ignored.
            min = oneLap.Length >=  iLapLimit ? iLapLimit : oneLap.Length;
            for (int j = 0; j < min; j++) {
                // Empty entries (e.g. from ",,") mean no object at that column.
                if (oneLap[j].Equals(string.Empty)) {
                    continue;
                }

                // Every 6 entries belong to the next lap. Example: segment i = 2, entry j = 8
                // gives lap 1, column 2 and index (2 * 6 + 2) * 2 = 28, so the index always has
                // the form 12 * i + 2 * column.
                iLap = j / 6;
                data = int.Parse(oneLap[j]);
				
                index = (i * 6 + j % 6) * 2;

                if (bInLineSite) {
                    // On straight tracks each lap is shifted by 2880, a multiple of 12, so the 12
                    // * i + 2 * column form still holds. Example: the node above becomes 28 + 2880
                    // = 2908.
                    index += iLap * 2880;
                }
                ParaseData(iLap, data, index);
            }
        }

        // Places the first section now, at iRefreshIndex 0.
        CreateToolFromPool();
    }
    /// <summary>
    /// Codes 1-19 give one node at ground or normal height and 21-29 give one raised pickup; every
    /// other value, including 20 and values of 30 or more, is split into an obstacle plus a pickup.
    /// </summary>
    private void ParaseData(int iLap, int data, int posIndex) {        
        if (data > 0 && data < 20) {
			arrList[iLap].Add(GetSingleNormalNode(data, posIndex));
		}
        else if (data > 20 && data < 30) {
			arrList[iLap].Add(GetSingleTopNode(data, posIndex));
		}
		else {
			GetCombinationNodes(iLap, data, posIndex);
		}
	}

    /// <summary>
    /// The tens digit picks the obstacle and the ones digit picks the pickup, both at the same
    /// position. Example: 52 gives water at height 0 and power at fToolJumpHeight 3.0; digits with
    /// no case stay enum_default.
    /// </summary>
    private void GetCombinationNodes(int lap, int data, int posIndex) {
			int obstacle = data / 10;
			int good = data % 10;
            EuToolName name = EuToolName.enum_default;

			switch (obstacle) {
				case 3:
					name = EuToolName.enum_obstHorizon;
					break;
				case 4:
					name = EuToolName.enum_obstCross;
					break;
				case 5:
					name = EuToolName.enum_obstWater;
					break;
				case 6:
					name = EuToolName.enum_obstSand;
					break;
				default:
					break;
			}

			// The obstacle node is added before the pickup node, so within a lap list the obstacle
			// directly precedes its pickup.
			arrList[lap].Add(new Node (name, posIndex, 0));


			name = EuToolName.enum_default;

			switch (good) {
				case 1:
					name = EuToolName.enum_skillCoin;
					break;
				case 2:
					name = EuToolName.enum_skillPower;
					break;
				case 3:
					name = EuToolName.enum_skillSpeed;
					break;
				case 4:
					name = EuToolName.enum_shield;
					break;
				case 5:
					name = EuToolName.enum_autoJump;
					break;
				case 6:
					name = EuToolName.enum_magnet;
					break;
				default:
					break;
			}
            arrList[lap].Add(new Node (name, posIndex, fToolJumpHeight));
		}

    /// <summary>
    /// Codes 21-26 choose the pickup; 27-29 keep enum_default, still at jump height.
    /// </summary>
    private Node GetSingleTopNode(int data, int posIndex) {
        Node tmpNode = new Node(EuToolName.enum_default, posIndex, fToolJumpHeight);
        switch (data) {
            case 21:
                tmpNode.toolName = EuToolName.enum_skillCoin;
                break;
            case 22:
                tmpNode.toolName = EuToolName.enum_skillPower;                
                break;
            case 23:
                tmpNode.toolName = EuToolName.enum_skillSpeed;               
                break;
            case 24:
                tmpNode.toolName = EuToolName.enum_shield;                
                break;
            case 25:
                tmpNode.toolName = EuToolName.enum_autoJump;               
                break;
            case 26:
                tmpNode.toolName = EuToolName.enum_magnet;               
                break;
        }

        return tmpNode;
    }
    /// <summary>
    /// Codes 1-8 are obstacles at height 0 and 11-16 are pickups at 1.7; 9, 10 and 17-19 keep
    /// enum_default at height 0.
    /// </summary>
    private Node GetSingleNormalNode(int data, int posIndex) {
        EuToolName name = EuToolName.enum_default;
        float height = 0;

        switch (data) {
            case 1:
                name = EuToolName.enum_obstHorizon;
                height = 0;
                break;
            case 2:
                name = EuToolName.enum_obstVertical;
                height = 0;
                break;
            case 3:
                name = EuToolName.enum_obstCross;
                height = 0;
                break;
            case 4:
                name = EuToolName.enum_obstLongFence;
                height = 0;
                break;
            case 5:
                name = EuToolName.enum_obstWater;
                height = 0;
                break;
            case 6:
                name = EuToolName.enum_obstSand;
                height = 0;
                break;
            case 7:
                name = EuToolName.enum_obstWoodWall;
                height = 0;
                break;
            case 8:
                name = EuToolName.enum_obstLongWater;
                height = 0;
                break;                
            case 11:
                name = EuToolName.enum_skillCoin;
                height = fNormalHeight;
                break;
            case 12:
                name = EuToolName.enum_skillPower;
                height = fNormalHeight;
                break;
            case 13:
                name = EuToolName.enum_skillSpeed;
                height = fNormalHeight;
                break;
            case 14:
                name = EuToolName.enum_shield;
                height = fNormalHeight;
                break;
            case 15:
                name = EuToolName.enum_autoJump;
                height =fNormalHeight;
                break;
            case 16:
                name = EuToolName.enum_magnet;
                height = fNormalHeight;
                break;
            default:
                break;
        }
        Node tmpNode = new Node(name, posIndex, height);
            
        return tmpNode;
    }

    private float GetHeight(EuToolName name) {

        switch (name) {
            case EuToolName.enum_obstLongFence:
                return 0f;
            default:
                if ((int)name < 6) {
                    return 0f;
                }
                else {
                    return 1.7f;
                }

        }
    }
   
    /// <summary>
    /// Runs the ring or straight refresh chosen in InitDelegateFunction; calling it before InitData
    /// fails because the delegate is still null.
    /// </summary>
    public void CreateToolFromPool() {
        delegateCreateToolFromPool.Invoke();
    }


    /// <summary>
    /// Each ring refresh first returns the objects the player has passed, then places one half of
    /// lap iRefreshIndex / 2: even refreshes place nodes with x &gt; 0, odd refreshes nodes with x
    /// &lt; 0. Example: iRefreshIndex 3 places the x &lt; 0 half of lap 1 and moves the cursor to
    /// 4.
    /// </summary>
    private void CreateToolFromPoolInRingSite() {
        ReturnToolToPoolInRingSite();
        int iLap = iRefreshIndex / 2;
        // From refresh 10 on there is no lap 5, so the method returns after the return pass and
        // the cursor stops moving.
        if(iLap >= m_iTotalLap) {
            return;
        }

        Node tmpNode;
        Vector3 tmpVec3 = new Vector3(0, 0, 0);
         
        // On an odd refresh, nodes with x > 0 and z < -93 are placed first; the even-refresh pass
        // below skips them, so they appear one refresh later than the rest of the x > 0 side.
        if (iRefreshIndex % 2 == 1) {
            for (int i = 0; i < arrList[iLap].Count; i++) {
                tmpNode = arrList[iLap][i];
                // An index whose z would fall outside arrToolPos stops this pass for the rest of
                // the lap list.
                if (tmpNode.iIndexPos >= iToolPosLength || tmpNode.iIndexPos + 1 >= iToolPosLength) {
                    break;
                } 
                    
                tmpVec3.x = oPosSet.arrToolPos[tmpNode.iIndexPos];
                tmpVec3.y = tmpNode.fHeight;
                tmpVec3.z = oPosSet.arrToolPos[tmpNode.iIndexPos + 1];
               
                if (tmpVec3.x > 0 && tmpVec3.z < -93) {
                    GameObject oTmpTool = arrToolPool[(int)tmpNode.toolName].Pop();
                    if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].bSnowing || LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexScence == 4) {
                        ChangeSnowTexture(tmpNode.toolName, ref oTmpTool);
                    }
                    oTmpTool.transform.position = tmpVec3;
                    delegateSetEulerAngles.Invoke(tmpNode.toolName, ref oTmpTool);
                    oTmpTool.transform.parent = oToolParent.transform;
                    // Hashtable.Add throws if the key is already present, so a node must not be
                    // placed while its earlier object is still live.
                    hashtabUsingGameObject.Add(iLap.ToString() + i.ToString(), oTmpTool);
                }
            }
        }
        // 当前块
        for (int i = 0, iMax = arrList[iLap].Count; i < iMax; i++) {
            tmpNode = arrList[iLap][i];
            if (tmpNode.iIndexPos >= iToolPosLength || tmpNode.iIndexPos + 1 >= iToolPosLength) {
                break;
            }
                
            tmpVec3.x = oPosSet.arrToolPos[tmpNode.iIndexPos];
            tmpVec3.y = tmpNode.fHeight;
            tmpVec3.z = oPosSet.arrToolPos[tmpNode.iIndexPos + 1];
			
			// These were placed by the odd-refresh pass above, or will be, so this pass skips them
			// on both parities.
			if (tmpVec3.x > 0 && tmpVec3.z < -93) {           
				continue;
			}
            // Keeps only the side that belongs to this refresh's parity.
            if (!BCreateInRingFarm(tmpVec3.x)) {
                continue;
            }
            GameObject oTmpTool = arrToolPool[(int)tmpNode.toolName].Pop();
            if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].bSnowing || LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexScence == 4) {
                ChangeSnowTexture(tmpNode.toolName, ref oTmpTool);
            }
            oTmpTool.transform.position = tmpVec3;
            delegateSetEulerAngles.Invoke(tmpNode.toolName, ref oTmpTool);
            oTmpTool.transform.parent = oToolParent.transform;               
            hashtabUsingGameObject.Add(iLap.ToString() + i.ToString(), oTmpTool);
        }
        // Advancing here moves both the next lap half and the return rule in
        // ReturnToolToPoolInRingSite to the opposite parity.
        iRefreshIndex++;
    }
    /// <summary>
    /// Returns the position of the nearest live obstacle in front of the player, or Vector3.zero
    /// when there is none, and fills the side slide points for it.
    /// </summary>
    public Vector3 FindNearPosOfObs(Vector3 horseForward, Vector3 horsePos, out EuToolName toolName, ref Vector3 vtLeftSlidePoint, ref Vector3 vtRightSlidePoint) {
        return FindNearPosOfObsInSite(horseForward, horsePos, out toolName, ref vtLeftSlidePoint, ref vtRightSlidePoint);
    }
    /// <summary>
    /// Scans every live object, keeps obstacle types only, and picks the closest one within a
    /// distance band and a forward cone; slide points are then read from marker children or from
    /// neighbouring nodes.
    /// </summary>
    private Vector3 FindNearPosOfObsInSite(Vector3 horseForward, Vector3 horsePos, out EuToolName toolName, ref Vector3 vtLeftSlidePoint, ref Vector3 vtRightSlidePoint) {
        toolName = EuToolName.enum_default;
        // After InactiveAllGameObject no obstacle is reported until InitData runs again.
        if (!bInactiveAllGameObject) {
            return Vector3.zero;
        }
        Vector3 result = Vector3.zero;
        float distance;
        // Starts above the 50 upper bound, so the first object inside the band always wins.
        float minDis = ushort.MaxValue;
        float x;
        float z;
        GameObject go = null;
        int iLap;
        int index;
        Node tmpNode;
        Node bestNode = new Node();
        bestNode.iIndexPos = 0;
        bestNode.toolName = EuToolName.enum_default;
        int bestLap = 0;
        int bestIndex = 0;
		
        foreach (string key in hashtabUsingGameObject.Keys) {
            // Splits the key back into lap digit and list index, e.g. "217" gives lap 2, index 17.
            iLap = int.Parse(key.Substring(0, 1));
            index = int.Parse(key.Substring(1));
            tmpNode = arrList[iLap][index];

            result.x = x = oPosSet.arrToolPos[tmpNode.iIndexPos];
            result.z = z = oPosSet.arrToolPos[tmpNode.iIndexPos + 1];
			result.y = tmpNode.fHeight;
			
			if (!bObstacle(tmpNode.toolName)) {  //没有障碍物 
				continue;            
			}

            // Squared distance in the x-z plane; the band 10 to 50 means roughly 3.2 to 7.1 units
            // from the player.
            distance = (x - horsePos.x) * (x - horsePos.x) + (z - horsePos.z) * (z - horsePos.z);
            if (distance > 10 && distance < 50 && 
                IsForwardOfPlay(horseForward, horsePos, result) && minDis > distance) {
                toolName = tmpNode.toolName;
                if (hashtabUsingGameObject[key] != null) {
                    go =  hashtabUsingGameObject[key] as GameObject; 
                }
                minDis = distance;
                bestNode = tmpNode;
                bestLap = iLap;
                bestIndex = index;
            }
        }
        // toolName stays enum_default when nothing qualified; both slide points are cleared and
        // zero is returned.
        if (toolName == EuToolName.enum_default || toolName == EuToolName.enum_skillCoin 
        || toolName == EuToolName.enum_skillPower || toolName == EuToolName.enum_magnet 
        || toolName == EuToolName.enum_shield || toolName == EuToolName.enum_skillSpeed ) {
            toolName = EuToolName.enum_default;
            vtLeftSlidePoint = vtRightSlidePoint = Vector3.zero;
            return Vector3.zero;
        }
		// For long water the slide points are not set here, and no branch below sets them, so the
		// caller's values are left as they were.
		if (toolName != EuToolName.enum_obstLongWater) {
			vtLeftSlidePoint = go.transform.FindChild("ObstacleLeft").position;  
        	vtRightSlidePoint = go.transform.FindChild("ObstacleRight").position;            
		}
        
        // A wood wall can span several adjacent nodes; the walks below find the first and last
        // wall of the run that contains the chosen node.
        if (toolName == EuToolName.enum_obstWoodWall) {
            // col holds iIndexPos / 12, which for an index 12 * i + 2 * column is the segment
            // number i.
            int col = bestNode.iIndexPos / 12;
            int relIndex = bestIndex - 1;
            // Walks back while each step changes the index by at most 2, the node is a wood wall
            // and it has the same iIndexPos / 12; any other node ends the run.
            for (; relIndex >= 0; relIndex--) {
                tmpNode = arrList[bestLap][relIndex];
                if (Mathf.Abs(tmpNode.iIndexPos - arrList[bestLap][relIndex + 1].iIndexPos) > 2) {
                    break;
                }

                if (tmpNode.toolName == EuToolName.enum_obstWoodWall) {
                    if (tmpNode.iIndexPos / 12 == col) {
                        
                    }
                    else {
                        break;
                    }
                }
                else {
                    break;
                }
            }

            int relIndex2 = bestIndex + 1;
            for (; relIndex2 < arrList[bestLap].Count; relIndex2++) {
                tmpNode = arrList[bestLap][relIndex2];
                if (Mathf.Abs(tmpNode.iIndexPos - arrList[bestLap][relIndex2 - 1].iIndexPos) > 2) {
                    break;
                }

                if (tmpNode.toolName == EuToolName.enum_obstWoodWall) {
                    if (tmpNode.iIndexPos / 12 == col) {

                    }
                    else {
                        break;
                    }
                }
                else {
                    break;
                }
            }
            // Both walks stop one node past the run, so these steps move them back onto the run's
            // first and last walls. Example: walls at 26, 28 and 30 with the best at 28 give ends
            // 26 and 30.
            relIndex++;
            relIndex2--;
            string key = bestLap.ToString() + relIndex.ToString();
            GameObject go1 = hashtabUsingGameObject[key] as GameObject;
            vtLeftSlidePoint = go1.transform.FindChild("ObstacleLeft").position;

            key = bestLap.ToString() + relIndex2.ToString();
            go1 = hashtabUsingGameObject[key] as GameObject;
            vtRightSlidePoint = go1.transform.FindChild("ObstacleRight").position;
            // If the last wall is in column 5 (e.g. 34, since 36 % 12 == 0), the right slide point
            // is cleared.
            if ((arrList[bestLap][relIndex2].iIndexPos + 2) % 12 == 0) { 
                vtRightSlidePoint = Vector3.zero;
            }
        }
        else if (toolName == EuToolName.enum_obstHorizon || toolName == EuToolName.enum_obstCross) {
			// 处理异常情况，使滑动的方块位置正常
            if (arrList[bestLap][bestIndex].iIndexPos % 12 == 0) {
                // With iIndexPos = 12 * i + 2 * column, % 12 == 0 means column 0 and (iIndexPos +
                // 2) % 12 == 0 means column 5; the slide point on that outer side is cleared.
                vtLeftSlidePoint = Vector3.zero;
            }
            else if ((arrList[bestLap][bestIndex].iIndexPos + 2) % 12 == 0) {
                vtRightSlidePoint = Vector3.zero;
            }
           
            // 特殊横栏左右滑动处理-有长障碍物或者墙壁情形
            int col = bestNode.iIndexPos / 12;
            // Looks at the list nodes just before and just after the chosen one; a neighbour
            // exactly one column away (index difference 2) that is not a vertical obstacle or wood
            // wall moves that side's slide point onto the neighbour's position.
            int relIndex = bestIndex - 1;
            if (relIndex >= 0) {
                tmpNode = arrList[bestLap][relIndex];
                if (Mathf.Abs(tmpNode.iIndexPos - arrList[bestLap][bestIndex].iIndexPos) == 2 && tmpNode.toolName != EuToolName.enum_obstVertical
                && tmpNode.toolName != EuToolName.enum_obstWoodWall) {
                    GameObject go1 = hashtabUsingGameObject[bestLap.ToString() + relIndex.ToString()] as GameObject;
                    vtLeftSlidePoint = go1.transform.position;
                }
            }
            // bestIndex - 1 + 2 is the node just after the chosen one.
            relIndex += 2;
            if (relIndex < arrList[bestLap].Count) {
                tmpNode = arrList[bestLap][relIndex];
                if (Mathf.Abs(tmpNode.iIndexPos - arrList[bestLap][bestIndex].iIndexPos) == 2 && tmpNode.toolName != EuToolName.enum_obstVertical
                && tmpNode.toolName != EuToolName.enum_obstWoodWall) {
                    GameObject go1 = hashtabUsingGameObject[bestLap.ToString() + relIndex.ToString()] as GameObject;
                    vtRightSlidePoint = go1.transform.position;
                }
            }
           
        }

        // go is the object whose key gave the best distance, so its live position is what is
        // returned.
        return go.transform.position;
    }

    /// <summary>
    /// True for the eight obstacle types only; pickups and enum_default are skipped by the search.
    /// </summary>
    private bool bObstacle(EuToolName name) {
        switch (name) {
            case EuToolName.enum_obstHorizon:
            case EuToolName.enum_obstVertical:
            case EuToolName.enum_obstCross:
            case EuToolName.enum_obstLongFence:
            case EuToolName.enum_obstWater:
            case EuToolName.enum_obstSand:
            case EuToolName.enum_obstLongWater:
            case EuToolName.enum_obstWoodWall:
                return true;
        }
		return false;
    }

    private float SquareOfDisatance(Vector3 a, Vector3 b) {
        return Mathf.Pow(a.x - b.x, 2) + Mathf.Pow(a.z - b.z, 2);
    }
    /// <summary>
    /// Measures the angle between the player's x-z heading and the x-z offset to the object;
    /// Vector2.Angle is unsigned (0-180), so anything within 70 degrees on either side counts as
    /// ahead.
    /// </summary>
    private bool IsForwardOfPlay(Vector3 playForward, Vector3 playPos, Vector3 other) {
        Vector2 b = new Vector2(other.x - playPos.x, other.z - playPos.z);
        Vector2 a = new Vector2(playForward.x, playForward.z);
        float f = Vector2.Angle(b, a);
        if (f < 70) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Swaps the main texture of each obstacle type's visible parts for the snow variant; pickups
    /// are left alone.
    /// </summary>
    private void ChangeSnowTexture(EuToolName toolName, ref GameObject tool) {
        
        if (toolName == EuToolName.enum_obstWater || toolName == EuToolName.enum_obstSand || toolName == EuToolName.enum_obstVertical) {
            if (tool.renderer != null) {
                tool.renderer.material.mainTexture = textureSnow;
            }
        }
        else if(toolName == EuToolName.enum_obstCross) {  // 多模型
            // GetComponentInChildren<Transform> returns the tool's own transform, and enumerating
            // a Transform visits its direct children, so this walks the tool's direct children
            // and, for those with a renderer, their children too.
            foreach (Transform tf in tool.GetComponentInChildren<Transform>()) {
                if (tf.gameObject.renderer != null) {
                    tf.gameObject.renderer.material.mainTexture = textureSnow;
                    foreach (Transform tf1 in tf.GetComponentInChildren<Transform>()) {
                        if (tf1.gameObject.renderer != null) {
                            tf1.gameObject.renderer.material.mainTexture = textureSnow;
                        }
                    }
                }
            }     
        }  
        else if (toolName == EuToolName.enum_obstHorizon) {
            // The child named ObstacleHorizon is itself a group, so its children are retextured
            // instead of it.
            foreach (Transform tf in tool.GetComponentInChildren<Transform>()) {
                if (tf.name.Equals("ObstacleHorizon")) {
                    foreach (Transform child in tf.GetComponentInChildren<Transform>()) {
                        if (child.gameObject.renderer != null) {
                            child.gameObject.renderer.material.mainTexture = textureSnow;                            
                        }
                    }
                }
                else {
                    if (tf.gameObject.renderer != null) {
                        tf.gameObject.renderer.material.mainTexture = textureSnow;
                    }
                }
                
            } 
        }
        else if (toolName == EuToolName.enum_obstLongFence) {
            foreach (Transform tf in tool.GetComponentInChildren<Transform>()) {
                if (tf.name.Equals("ObstacleLongFence")) {
                    foreach (Transform child in tf.GetComponentInChildren<Transform>()) {
                        if (child.gameObject.renderer != null) {
                            child.gameObject.renderer.material.mainTexture = textureSnow;
                        }
                    }
                }
                else {
                    if (tf.gameObject.renderer != null) {
                        tf.gameObject.renderer.material.mainTexture = textureSnow;
                    }
                }
            } 
        }
        else if(toolName == EuToolName.enum_obstWoodWall) {
            // Wood walls and long water use the wall-or-water snow texture rather than the general
            // one.
            GameObject goWall = tool.transform.FindChild("WoodWall").gameObject;
            if (goWall != null && goWall.renderer != null) {
                goWall.renderer.material.mainTexture = textureWallOrWaterSnow;
            }
        }
        else if (toolName == EuToolName.enum_obstLongWater) {
            if (tool.renderer != null) {
                tool.renderer.material.mainTexture = textureWallOrWaterSnow;
            }
        }
    }

    // 创建了没用的障碍物，不要了
    private bool BCreateInRingFarm(float x) {
        // Even refreshes accept x > 0 and odd refreshes accept x < 0; x == 0 and a negative cursor
        // are never accepted.
        if (iRefreshIndex < 0) {
            return false;
        }
        if(iRefreshIndex % 2 == 0) {
            if (x > 0) {
                return true;
            }
        } 
        else if (x < 0) {
            return true;
        }
       
        return false;
    }


    /// <summary>
    /// On even refreshes objects with z above -m_fHalfStraFieldLen go back to their pools; on odd
    /// refreshes those with z below +m_fHalfStraFieldLen. The returned objects are collected first
    /// and removed from the table afterwards.
    /// </summary>
    private void ReturnToolToPoolInRingSite() {
        foreach (string key in hashtabUsingGameObject.Keys) {
            int iLap = int.Parse(key.Substring(0, 1));
            int index = int.Parse(key.Substring(1));

            Node tmpNode = arrList[iLap][index];
            float x = oPosSet.arrToolPos[tmpNode.iIndexPos];
            float z = oPosSet.arrToolPos[tmpNode.iIndexPos + 1];
                        
            if (iRefreshIndex % 2 == 0) {
                if (z > -CommonData.m_fHalfStraFieldLen && hashtabUsingGameObject[key] != null) {
                    var tmpGo = hashtabUsingGameObject[key] as GameObject;
                    // The pool is chosen by the node's type, so each object goes back to the pool
                    // it was popped from.
                    arrToolPool[(int)tmpNode.toolName].Push(ref tmpGo);                                                                             
                    readyRemovyKey.Add(key);                    
                }
            }
            else {
                if (z < CommonData.m_fHalfStraFieldLen && hashtabUsingGameObject[key] != null) {
                    var tmpGo = hashtabUsingGameObject[key] as GameObject;
                    arrToolPool[(int)tmpNode.toolName].Push(ref tmpGo);                    
                    readyRemovyKey.Add(key);
                }
            }
        }
        // Removal happens only after the enumeration above has finished.
        RemoveGameObjectFromHashtab();

    }
    private void RemoveGameObjectFromHashtab() {
        int iCount = readyRemovyKey.Count;
        for(int i = 0; i < iCount; i++) {
            // Keys are removed only while their entry is still non-null; the list is cleared
            // either way.
            if (hashtabUsingGameObject[readyRemovyKey[i]] != null) {
                hashtabUsingGameObject.Remove(readyRemovyKey[i]); 
            }
        }
        readyRemovyKey.Clear();
    }
    /// <summary>
    /// Every obstacle starts at an x rotation of 270 and is then turned to follow the track at its
    /// position; pickups keep the rotation they already have.
    /// </summary>
    private void SetEulerAngles(EuToolName toolName, ref GameObject oTmpTool) {
        Vector3 vectTmp = new Vector3(270, 0, 0);
        switch (toolName) {
            case EuToolName.enum_obstCross:
                oTmpTool.transform.eulerAngles = vectTmp;
                SetCrossAngles(ref oTmpTool);
                break;
            case EuToolName.enum_obstHorizon:
                oTmpTool.transform.eulerAngles = vectTmp;
                SetHorizonAngles(ref oTmpTool);
                break;
            case EuToolName.enum_obstVertical:
                oTmpTool.transform.eulerAngles = vectTmp;
                SetLongfenceAngles(ref oTmpTool);
                break;
            case EuToolName.enum_obstLongFence:
                oTmpTool.transform.eulerAngles = vectTmp;
                SetLongfenceAngles(ref oTmpTool);
                break;

            case EuToolName.enum_obstWater:
                // Water starts at a y of 160 rather than 0.
                vectTmp.y = 160;
                oTmpTool.transform.eulerAngles = vectTmp;
                SetWaterAngles(ref oTmpTool);
                break;

            case EuToolName.enum_obstSand:
                oTmpTool.transform.eulerAngles = vectTmp;
                SetSandAngles(ref oTmpTool);
                break;

            case EuToolName.enum_obstWoodWall:  //in the middle bridge
                oTmpTool.transform.eulerAngles = vectTmp;
                SetLongfenceAngles(ref oTmpTool);
                break;

            case EuToolName.enum_obstLongWater:
                oTmpTool.transform.eulerAngles = vectTmp;
                SetLongfenceAngles(ref oTmpTool);
                break;

            case EuToolName.enum_skillPower:
                break;

            case EuToolName.enum_skillSpeed:
                break;
            case EuToolName.enum_skillCoin:
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// On the curved ends (|z| &gt; m_fHalfStraFieldLen) the yaw is reduced by Quar.CalculateAngle
    /// of the position, plus another 180 when z &lt; 0; on the straights, objects with x &lt; 0 get
    /// a yaw of 180.
    /// </summary>
    private void SetCrossAngles(ref GameObject oTool) {
        //ring site
        
        {
            if (Mathf.Abs(oTool.transform.position.z) > CommonData.m_fHalfStraFieldLen) {
                float tmpAngle = Quar.CalculateAngle(oTool.transform.position.x, oTool.transform.position.z);
                Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - tmpAngle, oTool.transform.eulerAngles.z);
                oTool.transform.rotation = quaternion;

                if (oTool.transform.position.z < 0) {
                    Vector3 v = oTool.transform.eulerAngles;
                    v.y = v.y - 180;
                    oTool.transform.eulerAngles = v;
                }
            }
            else {
                if (oTool.transform.position.x < 0) {
                    Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, 180, oTool.transform.eulerAngles.z);
                    oTool.transform.rotation = quaternion;                
                }
                
            }
        }
    }
    private void SetHorizonAngles(ref GameObject oTool) {
        //ring site
        {
            if (Mathf.Abs(oTool.transform.position.z) > CommonData.m_fHalfStraFieldLen) {
                float tmpAngle = Quar.CalculateAngle(oTool.transform.position.x, oTool.transform.position.z);
                Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - tmpAngle, oTool.transform.eulerAngles.z);
                oTool.transform.rotation = quaternion;

                if (oTool.transform.position.z < 0) {
                    Vector3 v = oTool.transform.eulerAngles;
                    v.y = v.y - 180;
                    oTool.transform.eulerAngles = v;
                }
            }
            else {
                if (oTool.transform.position.x < 0) {
                    Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, 180, oTool.transform.eulerAngles.z);
                    oTool.transform.rotation = quaternion;
                }
            }
        }
    }
    private void SetLongfenceAngles(ref GameObject oTool) {
        //ring site        
        {
            if (Mathf.Abs(oTool.transform.position.z) > CommonData.m_fHalfStraFieldLen) {
                float tmpAngle = Quar.CalculateAngle(oTool.transform.position.x, oTool.transform.position.z);
                Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - tmpAngle, oTool.transform.eulerAngles.z);
                oTool.transform.rotation = quaternion;

                if (oTool.transform.position.z < 0) {
                    Vector3 v = oTool.transform.eulerAngles;
                    v.y = v.y - 180;
                    oTool.transform.eulerAngles = v;
                }
            }
            else {
                if (oTool.transform.position.x < 0) {
                    Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, 180, oTool.transform.eulerAngles.z);
                    oTool.transform.rotation = quaternion;
                }
            }
        }
    }
    private void SetWaterAngles(ref GameObject oTool) {
        //ring site        
        if (Mathf.Abs(oTool.transform.position.z) > CommonData.m_fHalfStraFieldLen) {
            // Unlike the fence-type methods, there is no extra 180 here for z < 0.
            float tmpAngle = Quar.CalculateAngle(oTool.transform.position.x, oTool.transform.position.z);
            Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - tmpAngle, oTool.transform.eulerAngles.z);
            oTool.transform.rotation = quaternion;
        }
        else {
            // Water on the x < 0 straight turns by 190 instead of being set to 180.
            if (oTool.transform.position.x < 0) {
                oTool.transform.eulerAngles = new Vector3(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - 190, oTool.transform.eulerAngles.z);

            }
        }
        // Applied after the branch above, so water on the z < 0 curve gets the curve angle and
        // then 190 more.
        if (oTool.transform.position.z < -CommonData.m_fHalfStraFieldLen) {
            oTool.transform.eulerAngles = new Vector3(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - 190, oTool.transform.eulerAngles.z);
        }

    }
    private void SetSandAngles(ref GameObject oTool) {
        //ring site 
        if (oTool.transform.position.x < 0) {
            // Applied first, so the curve rotation below builds on it rather than replacing it.
            oTool.transform.eulerAngles = new Vector3(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - 190, oTool.transform.eulerAngles.z);
        }

        if (Mathf.Abs(oTool.transform.position.z) > CommonData.m_fHalfStraFieldLen) {
            float tmpAngle = Quar.CalculateAngle(oTool.transform.position.x, oTool.transform.position.z);
            Quaternion quaternion = Quaternion.Euler(oTool.transform.eulerAngles.x, oTool.transform.eulerAngles.y - tmpAngle, oTool.transform.eulerAngles.z);
            oTool.transform.rotation = quaternion;

            if (oTool.transform.position.z < 0) {
                Vector3 v = oTool.transform.eulerAngles;
                v.y = v.y - 180;
                oTool.transform.eulerAngles = v;
            }
            // This extra 180 applies on both curves: on the z < 0 curve it cancels the 180 just
            // above (360 in total), so only the z > 0 curve ends up half a turn around.
            Vector3 v1 = oTool.transform.eulerAngles;
            v1.y = v1.y - 180;
            oTool.transform.eulerAngles = v1;
        }
    }
       
    #region LineSite
    private void SetEulerAnglesLineSite(EuToolName toolName, ref GameObject oTmpTool) {
                                
    }
    /// <summary>
    /// Straight-track refresh: returns passed objects, then places nodes of lap iRefreshIndex / 2
    /// whose z lies in a 600-unit window that moves forward with each refresh.
    /// </summary>
    public void CreateToolFromPoolInLineSite() {
        ReturnToolToPoolInLineSite();
        int iLap = iRefreshIndex / 2;
        if (iLap >= m_iTotalLap) {
            return;
        }
        
        Node tmpNode;
        Vector3 tmpVec3 = new Vector3(0, 0, 0);
       

        // Example: iRefreshIndex 2 places nodes with z in [1200 + BEGIN_POS_LINE_SITE, 1800 +
        // BEGIN_POS_LINE_SITE).
        int min = iRefreshIndex * 600 + CommonData.BEGIN_POS_LINE_SITE;
        int max = (iRefreshIndex + 1) * 600 + CommonData.BEGIN_POS_LINE_SITE;
        for (int i = 0, iMax = arrList[iLap].Count; i < iMax; i++) {
            tmpNode = arrList[iLap][i];
            if (tmpNode.iIndexPos >= iToolPosLength || tmpNode.iIndexPos + 1 >= iToolPosLength) {
                break;
            }
            tmpVec3.x = oPosSet.arrToolPos[tmpNode.iIndexPos];
            tmpVec3.y = tmpNode.fHeight;
            tmpVec3.z = oPosSet.arrToolPos[tmpNode.iIndexPos + 1];
            // The window is half-open, so a node exactly on the max boundary belongs to the next
            // refresh.
            if (tmpVec3.z < min || tmpVec3.z >= max) {               
                continue;
            }
            GameObject oTmpTool = arrToolPool[(int)tmpNode.toolName].Pop();
            if (LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].bSnowing || LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sIndexScence == 4) {
                ChangeSnowTexture(tmpNode.toolName, ref oTmpTool);
            }
            oTmpTool.transform.position = tmpVec3;          
            delegateSetEulerAngles.Invoke(tmpNode.toolName, ref oTmpTool);
            oTmpTool.transform.parent = oToolParent.transform;
            hashtabUsingGameObject.Add(iLap.ToString() + i.ToString(), oTmpTool);
        }
        iRefreshIndex++;
    }
    private void ReturnToolToPoolInLineSite() {
        // At the first refresh nothing is live yet, so there is nothing to return.
        if (iRefreshIndex < 1) {
            return;
        }
        // The limit trails the start of the current window by 300. Example: iRefreshIndex 2
        // returns objects with z below 900 + BEGIN_POS_LINE_SITE, which is halfway through the
        // previous window.
        float limit = iRefreshIndex * 600 - 300 + CommonData.BEGIN_POS_LINE_SITE; 
        foreach (string key in hashtabUsingGameObject.Keys) {
            int iLap = int.Parse(key.Substring(0, 1));
            int index = int.Parse(key.Substring(1));

            Node tmpNode = arrList[iLap][index];
            float x = oPosSet.arrToolPos[tmpNode.iIndexPos];
            float z = oPosSet.arrToolPos[tmpNode.iIndexPos + 1];

            if (z < limit && hashtabUsingGameObject[key] != null) {
                var tmpGo = hashtabUsingGameObject[key] as GameObject;
                arrToolPool[(int)tmpNode.toolName].Push(ref tmpGo);                
                readyRemovyKey.Add(key);
            }
        }
        RemoveGameObjectFromHashtab();
    }

    #endregion


    #region For Example Effect 吸引金币  
    /// <summary>
    /// Marks every live object that has a CCoin component and lies within squared x-z distance 150
    /// of (x, z), about 12.2 units, so that it flies to the player.
    /// </summary>
    public void SetAttractCoin(float x, float z) {
        foreach (GameObject go in hashtabUsingGameObject.Values) {
            if (DisSquare(go.transform.position.x, go.transform.position.z, x, z) < 150 && go.GetComponent<CCoin>() != null) {                
                go.GetComponent<CCoin>().bFlyToPlayer = true;                
            }
        }
    }
    private float DisSquare(float x1, float z1, float x2, float z2) {
        return (x1 - x2) * (x1 - x2) + (z1 - z2) * (z1 - z2);
    }

    #endregion
    /// <summary>
    /// True from InitData until InactiveAllGameObject; while false, the nearest-obstacle search
    /// returns zero.
    /// </summary>
    private bool bInactiveAllGameObject = true;
    /// <summary>
    /// Runs only once per InitData; later calls return at once.
    /// </summary>
    public void InactiveAllGameObject() {
        if (!bInactiveAllGameObject) {
            return;
        }
        bInactiveAllGameObject = false;
        // Deactivates the shared parent and every placed object under it together.
        oToolParent.SetActiveRecursively(false);
    }
}
