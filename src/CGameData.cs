/*
 * Wraps CFileData behind a single lazily created instance. Read-only properties expose the coin,
 * star, horse and level totals. The purchase methods first record an unlock or an equipment level,
 * then deduct the price by passing a negative amount to CFileData.SetCoinCount.
 */
using UnityEngine;

public class CGameData
{
	private static CGameData Instance;
	private CGameData()
	{
	}

	public int iCurUseHorseIndex;

	public static CGameData GetInstance()
	{
		if(Instance == null){
			Instance = new CGameData();
		}
		return Instance;
	}

	public int iTotalCoinCount//总的金币数
	{
		get 
		{
			return CFileData.coinCount;
		}
	}

	public int iTotalStarCount// 总的星星数
	{
		get {
			return CFileData.starCount;
		}
	}
	
	public int iTotalHorseCount// 总的已经拥有的马匹数量
	{
		get {
			return CFileData.horseCount;
		}
	}
	
	public int iMaxLevelNum // 总的已经通过的最高关卡数
	{
		get {
			return CFileData.maxLevelNum;	
		}
	}
	
	public void unlockHorseComplete(int horseIndex, int iCoinCount)
	{
		CFileData.SaveUnlockHorse(horseIndex);
		CFileData.SetCoinCount(-iCoinCount);
	}
	
	public int GetEquipLevelOfHorse(int horseNum, EQUIP_NAME equipName)
	{
		return CFileData.arrEuipLevelHorse[horseNum,(int)equipName];
	}
	
	public void UpdateEquipOfHorse(int horseNum, EQUIP_NAME equipName, int iCoinCount)
	{
		++CFileData.arrEuipLevelHorse[horseNum,(int)equipName];
		CFileData.SetEquipLevelOfHorse(horseNum, equipName);
		CFileData.SetCoinCount(-iCoinCount);
		int iEquipLevel = 0;
		// Sums the horse's four equipment levels (for example 2+1+0+3 = 6) and reports the total
		// with the horse index shifted up by one, so horse 0 is sent as 1.
		for (int i = 0; i < 4; i ++)
		{
			iEquipLevel += CFileData.arrEuipLevelHorse[horseNum, i];
		}
		Platform.flurryEvent_EquipLevelOfHorse(horseNum+1, iEquipLevel);
	}
	
	// 显示当前星星数
	public string ShowStar()
	{
		return iTotalStarCount + "/" + 180;
	}
	
	// 在returnHorse界面显示当前金币信息
	public string ShowCoin()
	{
		return iTotalCoinCount.ToString ();
	}
}
