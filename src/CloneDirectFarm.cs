/*
 * Keeps a four-piece scenery strip, the sky and a distance sign moving ahead of the player along
 * z. Awake preloads eleven sign textures except on small phones, and Start records the sky and
 * sign positions. Each Update derives a farm segment and a sign step from the player's z, and
 * moves objects only when those values change.
 */
using UnityEngine;

public class CloneDirectFarm : MonoBehaviour 
{
	private const float FACTOR = 0.1f;
	public Transform tsPlayer;
	public GameObject [] oNextPartFarm;
	public GameObject oSky;
	public GameObject oRoadSign;

	private Vector3 vtRoadSign;
	private Vector3 vtSkyPos;

	private int roadSignIndex;

	private Texture textureRoadSign;
	private Texture[] arrTextureRoadSign;

	private float singleFarmLen = 260.0f;
	private float fStartPos = -100;
	private float halfSingleFarmLen = 130;

	void Awake()
	{
		if (CFileData.euPhoneConfiguration != EuPhoneConfiguration.enum_config_smallphone)
		{
			const int COUNT = 11;
			arrTextureRoadSign = new Texture[COUNT];
			for (int i = 0; i < COUNT; i++)
			{
				// As i runs from 0 to 10, this loads S06_500 up to S06_5500.
				arrTextureRoadSign[i] = Resources.Load("Texture/RoadSign/S06_" + ((i+1) * 500)) as Texture;
			}
		}
	}
	
	void Start ()
	{
		vtSkyPos = oSky.transform.position;
		vtRoadSign = oRoadSign.transform.position;
	}

	void Update ()
	{
		SetFarmPos();
	}

	float fLastOff;
	int SignIndexLast = -1;
	private Vector3 vtPos;
	private void SetFarmPos()
	{
		Vector3 horsePos = tsPlayer.transform.position;
		// Before the player crosses z 0 nothing moves; only the CPlayer yaw check below runs.
		if (horsePos.z < 0 )
		{
			//骑在拒马上的时候有可能角度发生改变
			Vector3 vtPlayerEulerAngle = CPlayer.m_oInstance.transform.localEulerAngles;
			if (vtPlayerEulerAngle.y > 90.0f)
			{
				Vector3 vtTtEulerAngle = CPlayer.m_oInstance.transform.localEulerAngles;
				// tsPlayer's rotation is reset only when CPlayer's local yaw lies strictly between
				// 90 and 270.
				if (vtTtEulerAngle.y < 270.0f)
				{
					tsPlayer.transform.localEulerAngles = Vector3.zero;
				}
			}
			return;
		}

		float fGap = tsPlayer.transform.position.z - fStartPos;
		// With the player at z 650, fGap is 750, giving segment 2 of 260 and sign step 1 of 500,
		// so the sign goes to z 900.
		int iIndex = (int)(fGap / singleFarmLen);
		int SignIndex = (int)(fGap / 500);

		vtRoadSign.z = ((SignIndex + 1) * 500 + fStartPos);
		//路标的高度固定不变，堆叠一起
		if (SignIndex < 11)
		{
			//造成的原因是没有切换路标图案, 但 vtRoadSign.z 改变了，导致遮盖现象，需要限制在这里改变图案。
			if (SignIndexLast != SignIndex)
			{
				SignIndexLast = SignIndex;

				if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone)
				{
					textureRoadSign = null;
					// On small phones only the current sign texture is kept: the old one is
					// released before the next one loads.
					Resources.UnloadUnusedAssets();
					textureRoadSign = Resources.Load("Texture/RoadSign/S06_" + ((SignIndex + 1) * 500)) as Texture;
					oRoadSign.renderer.material.mainTexture = textureRoadSign;
				}
				else
				{
					oRoadSign.renderer.material.mainTexture = arrTextureRoadSign[SignIndex];
				}
			}
		}
		else
		{
			// From sign step 11 on, the sign is hidden instead of being given a texture.
			oRoadSign.active = false;
		}

		oRoadSign.transform.position = vtRoadSign;

		// fLastOff holds the last segment, so pieces move only when the segment changes, and
		// segment 0 never moves them.
		if (iIndex == fLastOff)
		{
			return;
		}
		fLastOff = iIndex;

		if (iIndex >= 1)
		{
			// For segment 2, fPos is 420: the pieces land at 160, 420, 680 and 940 and the sky at
			// 620, and all of them take x and y from piece 1.
			float fPos = iIndex * singleFarmLen + fStartPos;
			vtPos = oNextPartFarm[1].transform.position;
			vtPos.z = fPos;

			vtSkyPos.z = fPos + 200;
			oSky.transform.position = vtSkyPos;

			oNextPartFarm[1].transform.position = vtPos;

			vtPos.z = fPos - singleFarmLen;
			oNextPartFarm[0].transform.position = vtPos;

			vtPos.z = fPos + singleFarmLen;
			oNextPartFarm[2].transform.position = vtPos;

			vtPos.z += singleFarmLen;
			oNextPartFarm[3].transform.position = vtPos;
		}
	}
}
