/*
 * Shows an eight-second gauge for the speed boost. StartUp hides any running gauge and raises
 * bActiveFlag 0.1 s later; the next Update then records the start time and shows the shell and
 * shadow objects. Each frame after that, display fills the mesh UVs and the shadow's z scale by
 * elapsed time over eight seconds. The gauge hides itself when full or when the static
 * bManualDisable is set, and the static bStayData is true exactly while a gauge is running.
 */
using UnityEngine;

public class AddSpeedEightSec : MonoBehaviour 
{

    public bool bActiveFlag = false; 
	public static bool bStayData = false;
	public GameObject  oShellOfAddSpeedTexture; 
	public GameObject oShadowOfAddSpeedTexture;
    /// <summary>
    /// Shadow scale read at start; only its z is rewritten, so x and y keep their original values.
    /// </summary>
    Vector3 vtOriScaleOfShadow;
    public Mesh flamePlameMesh;
	float flamePlaneStartScale = 1.0f;
    float stayTime = 8.0f;
    float fBeginUpTime = 0.0f;
    bool bBeginUp = false;
    float flameMin = 0.0f;
    Vector2[] flamePlaneMeshUV = new Vector2[4];

    float fCurPercent = 0f;
    
    public static bool bManualDisable = false;

    private bool bActive = false;

	// Use this for initialization
	void Start () 
	{ 
        vtOriScaleOfShadow = oShadowOfAddSpeedTexture.transform.localScale;

        bStayData = false;
		bActiveFlag = false;
		bBeginUp= false;
        bActive = false;
	}
	
	// Update is called once per frame
	void Update () 
	{  
        if (bActiveFlag)
        {
            fBeginUpTime = Time.time;
            bBeginUp = true;
            EnableAddObject();
			
			bStayData = true;
            bActiveFlag = false;
        }

        if (bBeginUp)
        {
            // Example: 4 s after start, percent is 0.5, so the UV top edge and the shadow z scale
            // are both 0.5 when flameMin is 0.
            fCurPercent = (Time.time - fBeginUpTime) / stayTime;
            display(fCurPercent);
            if (fCurPercent > 1.0f || bManualDisable)
            {
                bBeginUp = false;
			     
				bStayData = false;
                DisableAddObject();
                // Cleared here so one manual stop ends only the current run.
                bManualDisable = false; 
            }
        }
	} 

    public void StartUp()
    {
        ResetData(); 
        Invoke("BeginShow", 0.1f);  
    }
	
	private void ResetData()
	{
		bBeginUp = false;
		bStayData = false;
        DisableAddObject();
        bManualDisable = false;
	}
	
	private void BeginShow()
	{
		bActiveFlag = true;
	}
    
    public void display(float percent)
    {
        if (percent > 1f)
        {
            percent = 1f;
        }

        flamePlaneMeshUV[0] = new Vector2(0, 0);
        flamePlaneMeshUV[1] = new Vector2(1, 0);
        // The top UV row runs from flameMin to 1, so the visible part of the texture grows with
        // percent.
        flamePlaneMeshUV[2] = new Vector2(0, (flameMin + percent * (1 - flameMin)));
        flamePlaneMeshUV[3] = new Vector2(1, (flameMin + percent * (1 - flameMin)));
        flamePlameMesh.uv = flamePlaneMeshUV;

        vtOriScaleOfShadow.z = flamePlaneStartScale * (flameMin + percent * (1 - flameMin));
        oShadowOfAddSpeedTexture.transform.localScale = vtOriScaleOfShadow;  
    }

    void EnableAddObject()
    { 
        // bActive skips repeated activation and deactivation calls when the state is already set.
        if (bActive == false)
        {
            oShellOfAddSpeedTexture.SetActiveRecursively(true); 
            oShadowOfAddSpeedTexture.SetActiveRecursively(true); 
            bActive = true;
        }
       
    }

    void DisableAddObject()
    {
        if (bActive == true)
        {
            oShellOfAddSpeedTexture.SetActiveRecursively(false);
            oShadowOfAddSpeedTexture.SetActiveRecursively(false);
            bActive = false;
        }
    }

    void DisplayDown(float percent)
    {
        if (percent > 1)
        {
            percent = 1;
        }
        flamePlaneMeshUV[0] = new Vector2(0, 0);
        flamePlaneMeshUV[1] = new Vector2(1, 0);
        // The reverse of display: percent 0.25 leaves 0.75 of the texture height and shadow
        // length.
        flamePlaneMeshUV[2] = new Vector2(0, (1 - percent));
        flamePlaneMeshUV[3] = new Vector2(1, (1 - percent));

        flamePlameMesh.uv = flamePlaneMeshUV;
  
        vtOriScaleOfShadow.z = flamePlaneStartScale * (1 - percent);
        oShadowOfAddSpeedTexture.transform.localScale = vtOriScaleOfShadow;
    }
}
