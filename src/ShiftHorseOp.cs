/*
 * Keeps one shared controller for the stable screen. A static stall index from 0 to 5 picks a
 * stall, and g_arrHorseRealityID turns that stall into the horse ID used to read stats, prices and
 * gear from PlayerHorseData and CFileData. Left and Right change the stall and start timed
 * animations: either a camera slide while the old door lowers, or, when crossing between stalls 3
 * and 4, a camera jump under a fading overlay; the new door then rises. The animations only
 * advance when UpdateCameraPosAndDoor runs each frame, and IsLeft and IsRight refuse a new step
 * while any of them is active. InitData must supply the doors and overlay before any movement
 * call, and purchases and upgrades check level and coins before handing the change to CGameData.
 */
using UnityEngine;

public class ShiftHorseOp: object
{
    private const float CAMERA_OFF = 4.7f;
    private const float BAR_DOOR_OFF = 2.27f;
    public static bool bBuyHorseFlag;
    /// <summary>
    /// Side of the stable the camera is on; stalls 0 to 3 are the left side, 4 and 5 the right. It
    /// sets the sign of the camera slide and of the door-open lift in UpdateCameraPosAndDoor.
    /// </summary>
    private bool bLeftSideOfStable = true;
    private float delTime;
    /// <summary>
    /// Stall index, not horse ID. It is static, so it outlives the instance, and every stat getter
    /// maps it through g_arrHorseRealityID.
    /// </summary>
    public static int iCurHorseIndex;
    /// <summary>
    /// Stall whose door closes during the next animation; -1 means there is none, and OffCamera and
    /// UpdateCameraPosAndDoor skip the door when it is negative.
    /// </summary>
    private int iLastHorseIndex = (-1);
    private float fStartOffPos;
    private float fOffLength;
    /// <summary>
    /// Duration in seconds shared by the camera slide, the door lift and the fade; the motion rates
    /// below use 2 times the distance, so each move finishes in exactly this time.
    /// </summary>
    private float fOffTime = 0.5f;
    private bool bStartOff;
    private float fStartOffTime;
    /// <summary>
    /// Door transforms indexed by stall, so at least six entries are needed because indices up to 5
    /// are used.
    /// </summary>
    public Transform[] transBarDoor;
    private bool bOpenBarDoor;
    private float fCurDoorOriPos;
    private float fLastDoorOriPos;
    private float fOpenTime;
    private Vector3 vtCurDoorPos;
    private Vector3 vtLastDoorPos;
    private Transform transBlackUI;
    private Color colorBlackUI;
    /// <summary>
    /// Overlay alpha captured once in InitData; the fade starts from it and restores it when done,
    /// so the next fade starts from the same value.
    /// </summary>
    private float fOriAlpha;
    private bool bShiftBlackToTransparent;
    private float fStartShiftTime;
    public static ShiftHorseOp Instance;
    /// <summary>
    /// Set true whenever a door starts opening and cleared by each Left or Right step, letting
    /// other code tell whether the current stall's door has begun to open.
    /// </summary>
    public bool bHaveOpenDoor;
    public float fStartOpenDoorTime;
    /// <summary>
    /// Snapshot written by SaveCameraData and read back by ResetCameraToNearHorseOfPlayer: stall,
    /// door position, camera pose and side.
    /// </summary>
    private int SaveIndexHorse;
    private Vector3 SaveDoorPos;
    private Vector3 SaveCameraPos;
    private Vector3 SaveCameraAngle;
    /// <summary>
    /// Static so the "snapshot exists" state survives the instance; ResetCameraToNearHorseOfPlayer
    /// chooses its branch on it.
    /// </summary>
    public static bool bSaveCameraAngle;
    private bool SaveLeftSideOfStable;
    private EQUIP_NAME euCurUpdateEquip;
    private CGameData objGameData;
    /// <summary>
    /// Maps stall index to horse ID: unlocked horses first, each group in ascending ID order.
    /// Example: unlock flags T,F,T,F,F,F give 0,2,1,3,4,5, so stall 1 shows horse 2.
    /// </summary>
    public static int[] g_arrHorseRealityID;
    public static bool bInitRealityId;

    /// <summary>
    /// Private so that GetInstance is the only way in. It reads the main camera, so it needs a main
    /// camera in the scene. The starting stall is 0 and iLastHorseIndex becomes -1, so the first
    /// door animation closes nothing.
    /// </summary>
    private ShiftHorseOp()
    {
        this.objGameData = CGameData.GetInstance();
        ShiftHorseOp.iCurHorseIndex = 0;
        if (ShiftHorseOp.iCurHorseIndex > 3)
        {
            this.bLeftSideOfStable = false;
        }
        this.iLastHorseIndex = ShiftHorseOp.iCurHorseIndex - 1;
        this.SaveIndexHorse = ShiftHorseOp.iCurHorseIndex;
        this.SaveDoorPos = Vector3.zero;
        this.SaveCameraPos = Camera.mainCamera.transform.position;
        this.SaveCameraAngle = Camera.mainCamera.transform.eulerAngles;
        this.SaveLeftSideOfStable = true;
        // The stall-to-horse table must exist before any getter indexes it, so it is built here as
        // well.
        ShiftHorseOp.InitRealityId();
    }

    static ShiftHorseOp()
    {
    }

    /// <summary>
    /// Builds g_arrHorseRealityID once per run; the bInitRealityId guard means later unlocks do not
    /// reorder the stalls unless that flag is cleared.
    /// </summary>
    public static void InitRealityId()
    {
        if (ShiftHorseOp.bInitRealityId)
        {
            return;
        }
        ShiftHorseOp.bInitRealityId = true;
        ShiftHorseOp.g_arrHorseRealityID = new int[6];
        // Two scratch lists: IDs of unlocked horses and IDs of locked ones, filled in the order of
        // the loop.
        int[] unlockedIds = new int[6];
        int[] lockedIds = new int[6];
        int unlockedCount = 0;
        int lockedCount = 0;
        for (int i = 0; i < 6; i++)
        {
            if (CFileData.arrbHorseUnlock[i])
            {
                unlockedIds[unlockedCount++] = i;
                continue;
            }
            lockedIds[lockedCount++] = i;
        }
        // Unlocked IDs fill the front of the table, then locked IDs follow from there,
        // so all six slots are always filled.
        for (int j = 0; j < unlockedCount; j++)
        {
            ShiftHorseOp.g_arrHorseRealityID[j] = unlockedIds[j];
        }
        for (int k = 0; k < lockedCount; k++)
        {
            ShiftHorseOp.g_arrHorseRealityID[unlockedCount + k] = lockedIds[k];
        }
    }

    /// <summary>
    /// Lazily creates the single instance on first call; the constructor's camera read happens at
    /// that moment.
    /// </summary>
    public static ShiftHorseOp GetInstance()
    {
        if (ShiftHorseOp.Instance == null)
        {
            ShiftHorseOp.Instance = new ShiftHorseOp();
        }
        return ShiftHorseOp.Instance;
    }

    /// <summary>
    /// One-based number of the current stall, for display.
    /// </summary>
    public int GetCurNumOfHorse()
    {
        return (ShiftHorseOp.iCurHorseIndex + 1);
    }

    /// <summary>
    /// Horse ID shown in the current stall, via the ordering built in InitRealityId.
    /// </summary>
    public int GetRealityHorseID()
    {
        return ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex];
    }

    public int GetHorseIdInCurDoor()
    {
        return ShiftHorseOp.iCurHorseIndex;
    }

    /// <summary>
    /// Must run before any movement or update call, since those index transBarDoor and use the
    /// overlay. It copies the door array and records the overlay colour and alpha, then jumps the
    /// camera to the last saved stall and opens its door.
    /// </summary>
    public void InitData(Transform[] tranDoor, Transform transShiftUi)
    {
        this.transBarDoor = new Transform[tranDoor.Length];
        for (int i = 0; i < tranDoor.Length; i++)
        {
            this.transBarDoor[i] = tranDoor[i];
        }
        this.transBlackUI = transShiftUi;
        this.colorBlackUI = this.transBlackUI.gameObject.guiTexture.color;
        this.fOriAlpha = this.colorBlackUI.a;
        this.SetCameraPosInLastSelectHorse();
    }

    /// <summary>
    /// Allows a left step only when no slide, door lift or fade is running and the stall is above
    /// 0; starting a new step mid-animation would overwrite the shared start times and positions.
    /// </summary>
    public bool IsLeft()
    {
        if (((!this.bStartOff && !this.bOpenBarDoor) && !this.bShiftBlackToTransparent) && (ShiftHorseOp.iCurHorseIndex > 0))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bound is the fixed last stall 5, whereas IsShowRightBtn below stops at the last horse
    /// counted in iTotalHorseCount.
    /// </summary>
    public bool IsShowRightBtnShop()
    {
        if (ShiftHorseOp.iCurHorseIndex < 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hides the right button on the stall equal to iTotalHorseCount minus 1; for example with 3
    /// horses it hides on stall 2.
    /// </summary>
    public bool IsShowRightBtn()
    {
        if (ShiftHorseOp.iCurHorseIndex == (this.objGameData.iTotalHorseCount - 1))
        {
            return false;
        }
        return true;
    }

    public bool IsShowLeftBtn()
    {
        if (ShiftHorseOp.iCurHorseIndex < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Records the current stall, its door position, the camera pose and the side so that
    /// ResetCameraToNearHorseOfPlayer can return to them later.
    /// </summary>
    public void SaveCameraData()
    {
        ShiftHorseOp.bSaveCameraAngle = true;
        this.SaveIndexHorse = ShiftHorseOp.iCurHorseIndex;
        this.SaveDoorPos = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition;
        this.SaveCameraPos = Camera.mainCamera.transform.position;
        this.SaveCameraAngle = Camera.mainCamera.transform.eulerAngles;
        this.SaveLeftSideOfStable = this.bLeftSideOfStable;
    }

    /// <summary>
    /// Both branches first drop the current stall's door by the open offset, which is 2.27 on the
    /// left side and -2.27 on stalls 4 and 5.
    /// </summary>
    public void ResetCameraToNearHorseOfPlayer()
    {
        if (ShiftHorseOp.bSaveCameraAngle)
        {
            float barDoorOff = BAR_DOOR_OFF;
            if (ShiftHorseOp.iCurHorseIndex > 3)
            {
                barDoorOff = -BAR_DOOR_OFF;
            }
            this.vtLastDoorPos = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition;
            this.vtLastDoorPos.y = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition.y - barDoorOff;
            this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition = this.vtLastDoorPos;
            // With a snapshot, the saved stall becomes current and its door and camera are placed
            // back exactly as recorded.
            ShiftHorseOp.iCurHorseIndex = this.SaveIndexHorse;
            this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition = this.SaveDoorPos;
            Camera.mainCamera.transform.position = this.SaveCameraPos;
            Camera.mainCamera.transform.eulerAngles = this.SaveCameraAngle;
        }
        else
        {
            float barDoorOff = BAR_DOOR_OFF;
            if (ShiftHorseOp.iCurHorseIndex > 3)
            {
                barDoorOff = -BAR_DOOR_OFF;
            }
            this.vtLastDoorPos = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition;
            this.vtLastDoorPos.y = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition.y - barDoorOff;
            this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition = this.vtLastDoorPos;
            // Without a snapshot, the door is only closed and the camera and door reset is left to
            // UiMain via this flag.
            UiMain.bResetDataOfCameraAndDoor = true;
        }
        // The side flag comes from the snapshot, or from the constructor's default of the left
        // side when none was saved.
        this.bLeftSideOfStable = this.SaveLeftSideOfStable;
    }

    public void SetOpenDoorFlag()
    {
        this.bHaveOpenDoor = true;
    }

    /// <summary>
    /// Steps one stall left, starting either the slide or the crossing jump; the animations then
    /// run in UpdateCameraPosAndDoor.
    /// </summary>
    public void Left()
    {
        this.bHaveOpenDoor = false;
        // Post-decrement: the old stall becomes iLastHorseIndex, so its door is the one that
        // closes.
        this.iLastHorseIndex = ShiftHorseOp.iCurHorseIndex--;
        // Arriving at stall 3 means coming from stall 4 across the stable, so the camera jumps to
        // stall 3's fixed pose behind the fade instead of sliding.
        if (ShiftHorseOp.iCurHorseIndex == 3)
        {
            this.transBlackUI.gameObject.active = true;
            this.bShiftBlackToTransparent = true;
            this.fStartShiftTime = Time.time;
            this.bLeftSideOfStable = true;
            Camera.mainCamera.transform.position = new Vector3(-5.8f, 1.15f, -8.3f);
            Camera.mainCamera.transform.localEulerAngles = new Vector3(0.5f, 87.5f, 0f);
            // During the jump the old door snaps shut at once and the new door starts rising
            // immediately, both hidden by the overlay.
            this.CloseLastDoorWithShift();
            this.OpenBarDoor();
        }
        else
        {
            // Positive length moves the camera toward higher z; on the left side stall 2 at z -3.6
            // slides to stall 1 at -3.6 + 4.7 = 1.1. On the right side UpdateCameraPosAndDoor
            // flips the sign.
            this.OffCamera(CAMERA_OFF);
        }
        // Time the step began, exposed for other code.
        this.fStartOpenDoorTime = Time.time;
    }

    public bool IsRight()
    {
        if (((!this.bStartOff && !this.bOpenBarDoor) && !this.bShiftBlackToTransparent) && (ShiftHorseOp.iCurHorseIndex < 5))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Mirror of Left: a step to stall 4 is the crossing jump to stall 4's fixed pose, and other
    /// steps slide.
    /// </summary>
    public void Right()
    {
        this.bHaveOpenDoor = false;
        this.iLastHorseIndex = ShiftHorseOp.iCurHorseIndex++;
        if (ShiftHorseOp.iCurHorseIndex == 4)
        {
            this.transBlackUI.gameObject.active = true;
            this.bShiftBlackToTransparent = true;
            this.fStartShiftTime = Time.time;
            this.bLeftSideOfStable = false;
            Camera.mainCamera.transform.position = new Vector3(6f, 1.15f, -7.6f);
            Camera.mainCamera.transform.localEulerAngles = new Vector3(0.5f, 267.5f, 0f);
            this.CloseLastDoorWithShift();
            this.OpenBarDoor();
        }
        else
        {
            // Negative length: on the left side stall 0 at z 5.8 goes to 1.1. On the right side
            // the sign flips, so stall 4 at -7.6 goes to -2.9.
            this.OffCamera(-CAMERA_OFF);
        }
        this.fStartOpenDoorTime = Time.time;
    }

    /// <summary>
    /// Starts the current stall's door lift from its present height; the lift runs in
    /// UpdateCameraPosAndDoor, which picks the direction from bLeftSideOfStable at that time.
    /// </summary>
    public void OpenBarDoor()
    {
        this.bOpenBarDoor = true;
        this.fOpenTime = Time.time;
        this.fCurDoorOriPos = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition.y;
        this.vtCurDoorPos = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition;
        this.bHaveOpenDoor = true;
    }

    /// <summary>
    /// Snaps the current door down by the open offset at once, undoing a finished OpenBarDoor;
    /// stalls above 3 use -2.27 because their doors open the other way.
    /// </summary>
    public void CloseCurDoor()
    {
        float barDoorOff = BAR_DOOR_OFF;
        if (ShiftHorseOp.iCurHorseIndex > 3)
        {
            barDoorOff = -BAR_DOOR_OFF;
        }
        this.vtLastDoorPos = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition;
        this.vtLastDoorPos.y = this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition.y - barDoorOff;
        this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition = this.vtLastDoorPos;
    }

    public void ResetOpenDoorFlag()
    {
        this.bHaveOpenDoor = false;
    }

    /// <summary>
    /// Starts the camera slide along z from the present camera position. The door of the previous
    /// stall closes in step with it, and the new door opens only after the slide ends.
    /// </summary>
    private void OffCamera(float length)
    {
        this.bStartOff = true;
        this.fOffLength = length;
        this.fStartOffPos = Camera.mainCamera.transform.position.z;
        this.fStartOffTime = Time.time;
        // The previous door's start height is recorded only when a previous stall exists, which is
        // not the case after a jump to stall 0.
        if (this.iLastHorseIndex >= 0)
        {
            this.vtLastDoorPos = this.transBarDoor[this.iLastHorseIndex].localPosition;
            this.fLastDoorOriPos = this.vtLastDoorPos.y;
        }
    }

    /// <summary>
    /// Advances up to three timed animations each frame; they share delTime and fOffTime, and each
    /// clears its own flag and snaps to its exact end value once more than 0.5 seconds have passed.
    /// </summary>
    public void UpdateCameraPosAndDoor()
    {
        // Slide length is negated on the right side of the stable, where stall order runs the
        // opposite way along z.
        float fOffLength = this.fOffLength;
        if (!this.bLeftSideOfStable)
        {
            fOffLength = -this.fOffLength;
        }
        if (this.bStartOff)
        {
            // The closing offset depends on the old stall's side: stalls 0 to 3 lower by 2.27, and
            // stalls 4 and 5 use -2.27.
            float barDoorOff = BAR_DOOR_OFF;
            if (this.iLastHorseIndex > 3)
            {
                barDoorOff = -BAR_DOOR_OFF;
            }
            // The door's local x and z are forced to fixed values, with x mirrored for the
            // right-side stalls, so that only y varies.
            this.vtLastDoorPos.z = 0.743f;
            this.vtLastDoorPos.x = 2.105f;
            if (this.iLastHorseIndex > 3)
            {
                this.vtLastDoorPos.x = -2.105f;
            }
            this.delTime = Time.time - this.fStartOffTime;
            // At the end the camera lands exactly on start plus length rather than the last
            // interpolated value, so the step size does not drift with frame timing.
            if (this.delTime > this.fOffTime)
            {
                Camera.mainCamera.transform.position = new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, this.fStartOffPos + fOffLength);
                if (this.iLastHorseIndex >= 0)
                {
                    this.vtLastDoorPos.y = this.fLastDoorOriPos - barDoorOff;
                    this.transBarDoor[this.iLastHorseIndex].localPosition = this.vtLastDoorPos;
                }
                this.bStartOff = false;
                // The new stall's door starts rising only after the camera has arrived.
                this.OpenBarDoor();
            }
            else
            {
                // Linear motion at twice the length per second; at delTime 0.25 the camera has
                // moved 2 × 4.7 × 0.25 = 2.35, half the way.
                Camera.mainCamera.transform.position = new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, this.fStartOffPos + ((2f * fOffLength) * this.delTime));
                if (this.iLastHorseIndex >= 0)
                {
                    this.vtLastDoorPos.y = this.fLastDoorOriPos - ((2f * barDoorOff) * this.delTime);
                    this.transBarDoor[this.iLastHorseIndex].localPosition = this.vtLastDoorPos;
                }
            }
        }
        if (this.bOpenBarDoor)
        {
            // Opening direction follows the side flag: up by 2.27 on the left side, down by 2.27
            // on the right side.
            float barDoorOff = BAR_DOOR_OFF;
            if (!this.bLeftSideOfStable)
            {
                barDoorOff = -BAR_DOOR_OFF;
            }
            this.vtCurDoorPos.z = 0.743f;
            this.vtCurDoorPos.x = 2.105f;
            if (ShiftHorseOp.iCurHorseIndex > 3)
            {
                this.vtCurDoorPos.x = -2.105f;
            }
            this.delTime = Time.time - this.fOpenTime;
            if (this.delTime > this.fOffTime)
            {
                // Final height is the start height plus the full offset, which CloseCurDoor and
                // the closing steps later subtract again.
                this.vtCurDoorPos.y = this.fCurDoorOriPos + barDoorOff;
                this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition = this.vtCurDoorPos;
                this.bOpenBarDoor = false;
            }
            else
            {
                this.vtCurDoorPos.y = this.fCurDoorOriPos + ((2f * barDoorOff) * this.delTime);
                this.transBarDoor[ShiftHorseOp.iCurHorseIndex].localPosition = this.vtCurDoorPos;
            }
        }
        // Fade of the overlay shown during the crossing jump.
        if (this.bShiftBlackToTransparent)
        {
            this.delTime = Time.time - this.fStartShiftTime;
            if (this.delTime > this.fOffTime)
            {
                // When the fade ends, the original alpha is restored before the object is hidden,
                // so the next crossing starts from the same colour.
                this.colorBlackUI.a = this.fOriAlpha;
                this.transBlackUI.gameObject.guiTexture.color = this.colorBlackUI;
                this.bShiftBlackToTransparent = false;
                this.transBlackUI.gameObject.active = false;
            }
            else
            {
                // Alpha drops by 0.5 per second, so it falls by at most 0.25 before the overlay is
                // hidden.
                this.colorBlackUI.a = this.fOriAlpha - (0.5f * this.delTime);
            }
            this.transBlackUI.guiTexture.color = this.colorBlackUI;
        }
    }

    /// <summary>
    /// Stamina is scaled against 250 for a bar; for example fMaxStamina 125 gives 0.5.
    /// </summary>
    public float GetHorseStaminaPercent()
    {
        return ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fMaxStamina * 1f) / 250f);
    }

    public int GetHorseStamina()
    {
        return (int) PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fMaxStamina;
    }

    /// <summary>
    /// Displayed power is fInitPower × 20 and the bar fraction is that over 250; for example
    /// fInitPower 5 shows 100 and gives 0.4.
    /// </summary>
    public float GetHorsePowerPercent()
    {
        return ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fInitPower * 20f) / 250f);
    }

    /// <summary>
    /// The int cast truncates; for example 4.98 × 20 = 99.6 shows 99.
    /// </summary>
    public int GetHorsePower()
    {
        return (int) (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fInitPower * 20f);
    }

    /// <summary>
    /// Displayed speed is fInitSpeed × 7 over 250; for example fInitSpeed 10 shows 70 and gives
    /// 0.28.
    /// </summary>
    public float GetHorseSpeedPercent()
    {
        return ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fInitSpeed * 7f) / 250f);
    }

    public int GetHorseSpeed()
    {
        return (int) (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fInitSpeed * 7f);
    }

    public int GetHorseStarCount()
    {
        return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].iStarCount;
    }

    /// <summary>
    /// Total of the four gear levels of the horse in the current stall, read from CFileData by
    /// horse ID.
    /// </summary>
    public int GetHorseToolEquipLevel()
    {
        int totalLevel = 0;
        for (int i = 0; i < 4; i++)
        {
            totalLevel += CFileData.arrEuipLevelHorse[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], i];
        }
        return totalLevel;
    }

    /// <summary>
    /// Horse ID 2 costs half while CFileData.bShowOfferTime is set; the int cast truncates, so 3001
    /// becomes 1500.
    /// </summary>
    public int GetHorseBuyPrice()
    {
        if (CFileData.bShowOfferTime && (ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex] == 2))
        {
            return (int) (PlayerHorseData.arrHorseInformation[2].iPrice * 0.5f);
        }
        return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].iPrice;
    }

    public string GetHorseName()
    {
        return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].strName;
    }

    public int GetUnLockLevelNum()
    {
        return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].iUnlockLevelCount;
    }

    public int GetEquipLevel(EQUIP_NAME euEuipName)
    {
        return this.objGameData.GetEquipLevelOfHorse(ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], euEuipName);
    }

    /// <summary>
    /// Price of the next upgrade: the current level 0 to 4 indexes that item's arisePrice table.
    /// Any level outside 0 to 4, including the maximum of 5, gives -1; a type not listed gives 0.
    /// </summary>
    public int GetEquipUpdatePay(EQUIP_NAME euEuipName)
    {
        int equipLevelOfHorse = this.objGameData.GetEquipLevelOfHorse(ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], euEuipName);
        if ((equipLevelOfHorse < 0) || (equipLevelOfHorse > 4))
        {
            return -1;
        }
        switch (euEuipName)
        {
            case EQUIP_NAME.enum_equip_rein:
                return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.arisePrice[equipLevelOfHorse];

            case EQUIP_NAME.enum_equip_saddle:
                return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.arisePrice[equipLevelOfHorse];

            case EQUIP_NAME.enum_equip_shoe:
                return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.arisePrice[equipLevelOfHorse];

            case EQUIP_NAME.enum_equip_whip:
                return PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.arisePrice[equipLevelOfHorse];
        }
        return 0;
    }

    public int GetEuipLevlOfHorse(EQUIP_NAME equipName)
    {
        return this.objGameData.GetEquipLevelOfHorse(ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], equipName);
    }

    /// <summary>
    /// Scans horse IDs in ascending order for the first one with any gear slot below level 5,
    /// recording that slot in euCurUpdateEquip. If every slot of every horse is at 5, it reports
    /// the whip and the last horse.
    /// </summary>
    private int GetCurUpdateEquipHorseIndex()
    {
        for (int i = 0; i < CFileData.horseCount; i++)
        {
            int index = 0;
            while (index < 4)
            {
                if (this.objGameData.GetEquipLevelOfHorse(i, (EQUIP_NAME) index) != 5)
                {
                    this.euCurUpdateEquip = (EQUIP_NAME) index;
                    return i;
                }
                index++;
            }
        }
        this.euCurUpdateEquip = EQUIP_NAME.enum_equip_whip;
        return (CFileData.horseCount - 1);
    }

    /// <summary>
    /// Level 5 or above is reported as the maximum. Otherwise the price is paid through CGameData
    /// when coins cover it, and the item's gains are then added to the horse's base stats.
    /// </summary>
    public RES_MSG IsFinishUpdateEquip(EQUIP_NAME equipName)
    {
        if (this.objGameData.GetEquipLevelOfHorse(ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], equipName) >= 5)
        {
            return RES_MSG.enum_man_level;
        }
        int equipUpdatePay = this.GetEquipUpdatePay(equipName);
        // Equal coins are enough: price 200 with 200 coins succeeds.
        if (equipUpdatePay <= this.objGameData.iTotalCoinCount)
        {
            this.objGameData.UpdateEquipOfHorse(ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], equipName, equipUpdatePay);
            float ariseSpeedFactor = 0f;
            float ariseStaminaFactor = 0f;
            float arisePowerFactor = 0f;
            switch (equipName)
            {
                case EQUIP_NAME.enum_equip_rein:
                    ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseSpeedFactor;
                    arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.arisePowerFactor;
                    ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseStaminaFactor;
                    break;

                case EQUIP_NAME.enum_equip_saddle:
                    ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseSpeedFactor;
                    arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.arisePowerFactor;
                    ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseStaminaFactor;
                    break;

                case EQUIP_NAME.enum_equip_shoe:
                    ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseSpeedFactor;
                    arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.arisePowerFactor;
                    ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseStaminaFactor;
                    break;

                case EQUIP_NAME.enum_equip_whip:
                    ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseSpeedFactor;
                    arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.arisePowerFactor;
                    ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseStaminaFactor;
                    break;
            }
            // Each gain is rounded to one decimal with Mathf.RoundToInt, which sends .5 to the
            // even integer; for example a speed factor of 0.26 becomes RoundToInt(2.6) = 3, then
            // 0.3.
            arisePowerFactor = Mathf.RoundToInt(arisePowerFactor * 10f);
            arisePowerFactor *= 0.1f;
            ariseSpeedFactor = Mathf.RoundToInt(ariseSpeedFactor * 10f);
            ariseSpeedFactor *= 0.1f;
            ariseStaminaFactor = Mathf.RoundToInt(ariseStaminaFactor * 10f);
            ariseStaminaFactor *= 0.1f;
            // The rounded gains are added to the stored base values, the ones the stat getters
            // scale by 7 and 20, so the change shows at once on this screen.
            PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fInitSpeed += ariseSpeedFactor;
            PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fInitPower += arisePowerFactor;
            PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].fMaxStamina += ariseStaminaFactor;
            return RES_MSG.enum_success;
        }
        return RES_MSG.enum_coin_not_enough;
    }

    /// <summary>
    /// True when the player's furthest level reaches the horse's unlock level; for example 12
    /// against 10 is true.
    /// </summary>
    public bool IsToLevel()
    {
        if (this.objGameData.iMaxLevelNum < this.GetUnLockLevelNum())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks run in order: already unlocked, then level, then coins; the first one that fails
    /// decides the result. The price is the same offer-aware value used for display.
    /// </summary>
    public RES_MSG UnlockHorse()
    {
        if (CFileData.arrbHorseUnlock[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]])
        {
            return RES_MSG.enum_have_deal;
        }
        // The level requirement is waived only for horse ID 2 while the offer is on.
        if ((this.objGameData.iMaxLevelNum < this.GetUnLockLevelNum()) && ((ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex] != 2) || !CFileData.bShowOfferTime))
        {
            return RES_MSG.enum_level_not_enough;
        }
        if (this.objGameData.iTotalCoinCount < this.GetHorseBuyPrice())
        {
            return RES_MSG.enum_coin_not_enough;
        }
        // g_arrHorseRealityID is not rebuilt here, so the stall order stays as it was built.
        this.objGameData.unlockHorseComplete(ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], this.GetHorseBuyPrice());
        return RES_MSG.enum_success;
    }

    /// <summary>
    /// Builds the gain text for an item in the displayed scale: power × 20, speed × 7, stamina as
    /// stored. Each value is rounded to one decimal and becomes a line only when the result is
    /// above 0.005, which after rounding means at least 0.1.
    /// </summary>
    public string GetEquipUpdateValue(EQUIP_NAME euEquipName)
    {
        float arisePowerFactor = 0f;
        float ariseSpeedFactor = 0f;
        float ariseStaminaFactor = 0f;
        string str = string.Empty;
        switch (euEquipName)
        {
            case EQUIP_NAME.enum_equip_rein:
                arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.arisePowerFactor * 20f;
                ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseSpeedFactor * 7f;
                ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseStaminaFactor;
                break;

            case EQUIP_NAME.enum_equip_saddle:
                arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.arisePowerFactor * 20f;
                ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseSpeedFactor * 7f;
                ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseStaminaFactor;
                break;

            case EQUIP_NAME.enum_equip_shoe:
                arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.arisePowerFactor * 20f;
                ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseSpeedFactor * 7f;
                ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseStaminaFactor;
                break;

            case EQUIP_NAME.enum_equip_whip:
                arisePowerFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.arisePowerFactor * 20f;
                ariseSpeedFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseSpeedFactor * 7f;
                ariseStaminaFactor = PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseStaminaFactor;
                break;
        }
        // Example: power factor 0.123 × 20 = 2.46, × 10 = 24.6, rounded to 25, giving 2.5 and the
        // line "power + 2.5".
        arisePowerFactor = Mathf.RoundToInt(arisePowerFactor * 10f);
        arisePowerFactor *= 0.1f;
        if (arisePowerFactor > 0.005f)
        {
            str = "power + " + arisePowerFactor + "\n";
        }
        ariseSpeedFactor = Mathf.RoundToInt(ariseSpeedFactor * 10f);
        ariseSpeedFactor *= 0.1f;
        if (ariseSpeedFactor > 0.005f)
        {
            str = str + "speed + " + ariseSpeedFactor + "\n";
        }
        ariseStaminaFactor = Mathf.RoundToInt(ariseStaminaFactor * 10f);
        ariseStaminaFactor *= 0.1f;
        if (ariseStaminaFactor > 0.005f)
        {
            str = str + "stamina + " + ariseStaminaFactor + "\n";
        }
        // Empty when the item raises nothing; otherwise each line, including the last, ends with a
        // newline.
        return str;
    }

    /// <summary>
    /// Unlike GetEquipUpdateValue, these three helpers show the value unrounded, with a leading
    /// plus, and only when it is strictly above 0.1; otherwise they return an empty string.
    /// </summary>
    public string GetEquipPowerOFFValue(EQUIP_NAME euEquipName)
    {
        string str = "+";
        switch (euEquipName)
        {
            case EQUIP_NAME.enum_equip_rein:
                // Example: power factor 0.25 × 20 = 5, shown as "+5"; a factor of 0.005 gives 0.1,
                // which is not above 0.1 and so shows nothing.
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.arisePowerFactor * 20f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.arisePowerFactor * 20f));
                }
                break;

            case EQUIP_NAME.enum_equip_saddle:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.arisePowerFactor * 20f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.arisePowerFactor * 20f));
                }
                break;

            case EQUIP_NAME.enum_equip_shoe:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.arisePowerFactor * 20f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.arisePowerFactor * 20f));
                }
                break;

            case EQUIP_NAME.enum_equip_whip:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.arisePowerFactor * 20f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.arisePowerFactor * 20f));
                }
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same rule as the power helper, with speed scaled by 7; for example 0.5 × 7 = 3.5 shows
    /// "+3.5".
    /// </summary>
    public string GetEquipSpeedOFFValue(EQUIP_NAME euEquipName)
    {
        string str = "+";
        switch (euEquipName)
        {
            case EQUIP_NAME.enum_equip_rein:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseSpeedFactor * 7f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseSpeedFactor * 7f));
                }
                break;

            case EQUIP_NAME.enum_equip_saddle:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseSpeedFactor * 7f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseSpeedFactor * 7f));
                }
                break;

            case EQUIP_NAME.enum_equip_shoe:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseSpeedFactor * 7f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseSpeedFactor * 7f));
                }
                break;

            case EQUIP_NAME.enum_equip_whip:
                if ((PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseSpeedFactor * 7f) > 0.1f)
                {
                    return (str + (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseSpeedFactor * 7f));
                }
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Stamina is compared and shown without any scaling.
    /// </summary>
    public string GetEquipStaminaOFFValue(EQUIP_NAME euEquipName)
    {
        string str = "+";
        switch (euEquipName)
        {
            case EQUIP_NAME.enum_equip_rein:
                if (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseStaminaFactor > 0.1f)
                {
                    return (str + PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseRein.ariseStaminaFactor);
                }
                break;

            case EQUIP_NAME.enum_equip_saddle:
                if (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseStaminaFactor > 0.1f)
                {
                    return (str + PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseSaddle.ariseStaminaFactor);
                }
                break;

            case EQUIP_NAME.enum_equip_shoe:
                if (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseStaminaFactor > 0.1f)
                {
                    return (str + PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseShoe.ariseStaminaFactor);
                }
                break;

            case EQUIP_NAME.enum_equip_whip:
                if (PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseStaminaFactor > 0.1f)
                {
                    return (str + PlayerHorseData.arrHorseInformation[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex]].horseWhip.ariseStaminaFactor);
                }
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Instant version of the closing step in UpdateCameraPosAndDoor, used during the crossing jump
    /// while the overlay hides it.
    /// </summary>
    private void CloseLastDoorWithShift()
    {
        float barDoorOff = BAR_DOOR_OFF;
        if (this.iLastHorseIndex > 3)
        {
            barDoorOff = -BAR_DOOR_OFF;
        }
        // The range check keeps the door array index valid, for example when no previous stall
        // exists and iLastHorseIndex is -1.
        if ((this.iLastHorseIndex >= 0) && (this.iLastHorseIndex <= 5))
        {
            this.vtLastDoorPos = this.transBarDoor[this.iLastHorseIndex].localPosition;
            this.vtLastDoorPos.y -= barDoorOff;
            this.transBarDoor[this.iLastHorseIndex].localPosition = this.vtLastDoorPos;
        }
    }

    /// <summary>
    /// Jumps to the stall whose index equals CFileData.horseCount; with unlocked horses sorted
    /// first, that is the first stall after them. The value is clamped to 5 by
    /// SetCameraPosToTargetHorse.
    /// </summary>
    public void SetRequireBuyHorseIndex()
    {
        this.SetCameraPosToTargetHorse(CFileData.horseCount);
    }

    public void SetCameraPosInLastSelectHorse()
    {
        this.SetCameraPosToTargetHorse(CFileData.iLastSelectHorseIndex);
    }

    /// <summary>
    /// Places the camera directly, without any slide, using per-stall tables: x -5.8 for stalls 0
    /// to 3 and 6 for stalls 4 and 5, z from 5.8 down to -8.3 on the left side in steps of 4.7, and
    /// -7.6 then -2.9 on the right side.
    /// </summary>
    public void SetCameraPosToTargetHorse(int horseIndex)
    {
        ShiftHorseOp.iCurHorseIndex = horseIndex;
        float[] arrCameraPosX = new float[] { -5.8f, -5.8f, -5.8f, -5.8f, 6f, 6f };
        float cameraPosY = 1.15f;
        float[] arrCameraPosZ = new float[] { 5.8f, 1.1f, -3.6f, -8.3f, -7.6f, -2.9f };
        // Out-of-range input is clamped, so a horse count of 6 or more lands on stall 5 and a
        // negative value on stall 0.
        if (ShiftHorseOp.iCurHorseIndex > 5)
        {
            ShiftHorseOp.iCurHorseIndex = 5;
        }
        else if (ShiftHorseOp.iCurHorseIndex < 0)
        {
            ShiftHorseOp.iCurHorseIndex = 0;
        }
        Camera.mainCamera.transform.position = new Vector3(arrCameraPosX[ShiftHorseOp.iCurHorseIndex], cameraPosY, arrCameraPosZ[ShiftHorseOp.iCurHorseIndex]);
        // Left-side stalls face yaw 87.5 and right-side stalls face 267.5, the same poses used by
        // the crossing jumps in Left and Right.
        if (ShiftHorseOp.iCurHorseIndex < 4)
        {
            Camera.mainCamera.transform.localEulerAngles = new Vector3(0.5f, 87.5f, 0f);
        }
        else
        {
            Camera.mainCamera.transform.localEulerAngles = new Vector3(0.5f, 267.5f, 0f);
        }
        // The previous stall is taken to be the one below, so the next slide closes a neighbour's
        // door; at stall 0 this is -1 and no door is touched.
        this.iLastHorseIndex = ShiftHorseOp.iCurHorseIndex - 1;
        // The lift begins before the side flag is set below, which works because the lift
        // direction is read from the flag when UpdateCameraPosAndDoor runs.
        this.OpenBarDoor();
        if (ShiftHorseOp.iCurHorseIndex > 3)
        {
            this.bLeftSideOfStable = false;
        }
        else
        {
            this.bLeftSideOfStable = true;
        }
    }

    /// <summary>
    /// First gear slot of the current horse that is still below level 5, checked in slot order 0 to
    /// 3.
    /// </summary>
    public EQUIP_NAME GetRequireUpEquipIndex()
    {
        for (int i = 0; i < 4; i++)
        {
            if (CFileData.arrEuipLevelHorse[ShiftHorseOp.g_arrHorseRealityID[ShiftHorseOp.iCurHorseIndex], i] != 5)
            {
                this.euCurUpdateEquip = (EQUIP_NAME) i;
                return this.euCurUpdateEquip;
            }
        }
        // When all four slots are at level 5, slot 0, the rein, is returned.
        this.euCurUpdateEquip = EQUIP_NAME.enum_equip_rein;
        return this.euCurUpdateEquip;
    }

    /// <summary>
    /// Stores the stall index rather than the horse ID; SetCameraPosInLastSelectHorse later reads
    /// it back as a stall index.
    /// </summary>
    public void SavaSelectHorseIndex()
    {
        CFileData.SaveLastSelectHorseIndex(ShiftHorseOp.iCurHorseIndex);
    }
}
