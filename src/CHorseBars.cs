/*
 * Once the main camera's CTPCamera sets m_bOpenDoor, Update eases each gate door toward a target
 * rotation computed in Start and puts every horse and the race into the racing state. On the first
 * such frame it also shows the prompt and plays the start sound. A two-second Invoke of EndRun
 * then clears m_bOpenDoor and destroys the prompt and this object, so the sequence runs once per
 * gate.
 */
using UnityEngine;

/*
 * 这个脚本是控制马笼头栏杆打开动作的 当栏杆打开的时候 播放出发声音 并开始计时
 */
public class CHorseBars : MonoBehaviour {

	public static CHorseBars instance = null;
	
	CAudio m_oAudio;
    
    GameObject objPromptGo;												//gameObject游戏动作
    bool bActiveGo = false;												//是否激活出发提示

    public Transform[] arrBarDoorTransform = null;						//马笼头的四个门


    private Quaternion[] arrQuater;										//马笼头四个门的旋转角度(euler)

    /// <summary>
    /// Stays true until the first open-door frame, so the prompt and sound fire only once even
    /// though the door branch runs every frame.
    /// </summary>
    private bool bReSet = true;											//是否开始计时 

    public bool bCompleteControlSelect = false;							//是否已经控制选择画面
    private GameObject oControlSelectUI = null;							//控制选择UI
    private bool bEnableContronSelectUI = false;						//是否已经激活ControlSelectUI对象

    private float damping = 3f;											//开门插值速度

    
	#region public function
	//awake
	private void Awake(){
		instance = this;
		
		objPromptGo =(GameObject)Instantiate(Resources.Load("UI/go", typeof(GameObject)));
		// The prompt is loaded hidden here, and Update shows it.
		objPromptGo.SetActiveRecursively(false);
	}
	
	void OnDestroy()
	{
		// This only clears the static reference if a newer instance has not replaced it.
		if(instance == this)
			instance = null;
	}
	
    // Use this for initialization
    void Start() {
		
		m_oAudio = CGameScenceAudio.m_oInstance;
		
        arrQuater = new Quaternion[arrBarDoorTransform.Length];
        
        for (int i = 0; i < arrBarDoorTransform.Length; i++)
        {
            // Even-indexed doors turn -90 degrees about z and odd ones +90, so neighbouring doors
            // swing apart in opposite directions.
            if (i % 2 == 0) {
                arrQuater[i] = Quaternion.Euler(arrBarDoorTransform[i].eulerAngles.x, 
                    arrBarDoorTransform[i].eulerAngles.y, 
                    arrBarDoorTransform[i].eulerAngles.z - 90); 
            } else {
                arrQuater[i] = Quaternion.Euler(arrBarDoorTransform[i].eulerAngles.x, 
                    arrBarDoorTransform[i].eulerAngles.y, 
                    arrBarDoorTransform[i].eulerAngles.z + 90); 
            }
        }
    }

    // Update is called once per frame
    void Update(){
			
        if(Camera.mainCamera.GetComponent<CTPCamera>().m_bOpenDoor == true)
        {
			
			for (int i = 0; i < arrBarDoorTransform.Length; i++)
        	{
            	// Each frame closes about damping*deltaTime of the remaining angle, e.g.
            	// 3*0.0167≈0.05 at 60 fps, so the doors slow as they near the target.
            	arrBarDoorTransform[i].rotation = Quaternion.Lerp(arrBarDoorTransform[i].rotation, 
                arrQuater[i], damping * Time.deltaTime);
        	}
			
			for(int m =0;m < CommonData.m_iHorseCount; m++)
			{
			GameLogic.instance.m_InstanHorse.m_arrHorse[m].m_euRaceState = EuRaceState.racing;
			}

            // 更改比赛状态
            if (GameLogic.m_euRaceState == EuRaceState.enumRaceStart)
            {
                GameLogic.m_euRaceState = EuRaceState.racing;
                GameLogic.fStartRacingTime = Time.time;
            }

            // 开始计时
            if (bReSet)
            {
                bActiveGo = true;
                bReSet = false;
            }
        }

        if(bActiveGo)
        {
            objPromptGo.SetActiveRecursively(true);
            //播放比赛开始声音 
            m_oAudio.PlaySound(EuAudioType.enum_type_go);
            // EndRun runs two seconds after the prompt appears.
            Invoke("EndRun", 2.0f);
            bActiveGo = false;
        }

    }
	
	#endregion
	
	#region private function
    // 激活控制选择UI对象
    private void EnableControlSelectUI()
    {
        if(bEnableContronSelectUI == false)
        {
			if(ControlSelectUI.instance != null)
            oControlSelectUI = ControlSelectUI.instance.gameObject;
            oControlSelectUI.SetActiveRecursively(true);
            bEnableContronSelectUI = true;
			GameLogic.m_euRaceState = EuRaceState.racePause;
        }
    }
	
	private void EndRun()
    {
        Camera.mainCamera.GetComponent<CTPCamera>().m_bOpenDoor = false;
        gameObject.SetActiveRecursively(false);
        Destroy(objPromptGo);
        objPromptGo = null;
        Destroy(this.gameObject);
    }
	#endregion
}
