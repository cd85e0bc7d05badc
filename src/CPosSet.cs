/*
 * Builds the flat table arrToolPos, held by one shared instance, with x and z in alternating
 * slots. InitData picks the layout from the current level's site type and falls back to the ring
 * layout. The line layout repeats six lane x values while z climbs. The ring layout places two
 * generated straights between two point lists loaded from text assets.
 */
using System.Globalization;
using UnityEngine;

public class CPosSet {

    public const int LAP_COUNT = 2880;
    public const int TOOL_LEN = 17280;
	public float[] arrToolPos;
	private float[] arrPointRingTop;
	private float[] arrPointRingBottom;
	/// <summary>
	/// The ring layout needs 612 + 828 + 612 + 828 to equal LAP_COUNT.
	/// </summary>
	private int ringPointCount = 828;
	private CPosSet() { }

	public static CPosSet instance = new CPosSet();
    public static CPosSet GetInstance()
    {
        return instance;
    }

    public void InitData()
    {
		switch ( LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].euSite ) {
		case EuSiteType.enum_sitetype_ring:
			InitDataOfRingSite();
			break;
		case EuSiteType.enum_sitetype_line:
		case EuSiteType.enum_sitetype_lineAI:
			InitDataOfLineSite();
			break;
		default:
			InitDataOfRingSite();
			break;
		}
    }

	/// <summary>
	/// Entries past 828 are ignored, missing ones stay 0, and an unparsable one in range throws.
	/// Invariant culture makes '.' the decimal mark.
	/// </summary>
	public void InitRingData() {
		arrPointRingTop = new float[ringPointCount];
		arrPointRingBottom = new float[ringPointCount];
		TextAsset textAsset = Resources.Load("Data/PosData/RingTopData") as TextAsset;
		string str = textAsset.text;
		string[] arrTopValue = str.Split(',');
		int count = arrTopValue.Length;
		for (int j = 0; j < count; j++)
		{
			if (j < ringPointCount)
			{
				arrPointRingTop[j] = float.Parse(arrTopValue[j], CultureInfo.InvariantCulture);
			}
		}
		
		textAsset = Resources.Load("Data/PosData/RingBottomData") as TextAsset;
		str = textAsset.text;
		string[] arrBottomValue = str.Split(',');
		count = arrBottomValue.Length;
		for (int j = 0; j < count; j++)
		{
			if (j < ringPointCount)
			{
				arrPointRingBottom[j] = float.Parse(arrBottomValue[j], CultureInfo.InvariantCulture); 
			}
		}
	}

	public void InitDataOfRingSite()
	{
		InitRingData();
		arrToolPos = new float[LAP_COUNT];
		
		int begin = 612;
		float [] arrNearIn = {115.4f, 118.2f, 121.0f, 123.8f, 126.6f, 129.4f};
		int index;
		float z_pos = -125f;
		int j = 0;
		// Writes 306 pairs: x cycles the six lanes each pair and z rises 5 every six pairs, e.g.
		// j=12 gives (115.4, -120) and j=610 gives z=125.
		for ( ; j < begin; j += 2) {
			index = j % 12;
			index = index / 2;
			arrToolPos[j] = arrNearIn[index];
			arrToolPos[j + 1] = z_pos + (j / 12) * 5;
		}
		for ( int i = 0; i < ringPointCount; ++i ) {
			arrToolPos[j++] = arrPointRingTop[i];
		}
		// j is 1440 here. Slots 1440 to 2052 mirror the first straight with negated x and z
		// falling from 125, which is why 1440 is subtracted.
		begin = j + 612;
		z_pos = 125f;
		for ( ; j < begin; j += 2) {
			index = j % 12;
			index = index / 2;
			arrToolPos[j] = -arrNearIn[index];
			arrToolPos[j + 1] = z_pos - ( (j - 1440) / 12) * 5;
		}
		for ( int i = 0; i < ringPointCount; ++i ) {
			arrToolPos[j++] = arrPointRingBottom[i];
		}
		arrPointRingTop = null;
		arrPointRingBottom = null;
	}

	private void InitDataOfLineSite () {
		arrToolPos = new float[TOOL_LEN];
		float z_pos = -125f;
		float[] arrNearInner = {115.4f, 118.2f, 121.0f, 123.8f, 126.6f, 129.4f};
		for (int i = 0; i < TOOL_LEN; i += 2) {
			int index = i % 12;
			index /= 2; // 0,1,2,3,4,5
			arrToolPos[i] = arrNearInner[index];
			arrToolPos[i + 1] = z_pos + (i / 12) * 5;
		}
	}
}
