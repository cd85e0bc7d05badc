/*
 * Builds per-horse stats from text tables and adds equipment bonuses to them. PlayerHorseData.Init
 * reads the horse table and the equipment table and turns each horse row into a HorseInformation.
 * That constructor parses four Equip records, then adds each piece's per-level factor multiplied
 * by the current equipment level read from CGameData. Results go into arrHorseInformation, with a
 * copy in arrOriData. The bonus is applied once, at construction, so later level changes only
 * appear in a newly built HorseInformation.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Per-level stat increments for one equipment piece, plus its list of upgrade prices;
/// HorseInformation multiplies the increments by the piece's level.
/// </summary>
public struct Equip
{
	public float ariseSpeedFactor;				//速度影响系数
	public float arisePowerFactor;				//动力影响系数
	public float ariseStaminaFactor;			//耐力影响系数
	public int[] arisePrice;					//每次升级消耗的金币
	
	/// <summary>
	/// Arguments come in the order power, speed, stamina, which differs from the field order. The
	/// prices are copied into a new array, so later changes to the caller's array do not reach this
	/// struct.
	/// </summary>
	public Equip(float arisePower, float ariseSpeed, float ariseStamina, params int[] updatePirce)
	{
		ariseSpeedFactor   = ariseSpeed;
		arisePowerFactor   = arisePower;
		ariseStaminaFactor = ariseStamina;

		int priceCount = updatePirce.Length;
		arisePrice = new int[priceCount];
		
		for(int i=0; i<priceCount; i++)
		{
			arisePrice[i] = updatePirce[i];						//初始化
		}
	}
}

public struct HorseInformation
{
	public float fMaxSpeed;						//最大速度
	public float fInitSpeed;					//动力，最大速度即为动力
	public float fMaxStamina;					//当前耐力，最大耐力
	public float fInitStamina;					//初始耐力
	public float fInitPower;					//爆发力=体力恢复速度
	
	public int iStarCount;						//  利用率
	public int iPrice;							//价格
	public int iUnlockLevelCount;				//要解锁所需要达到的最低关卡数

	private int id;								//此马的编号
	public string strName;						//马名字

	public Equip horseRein;						//笼头
	public Equip horseShoe;						//马掌
	public Equip horseSaddle;					//马鞍
	public Equip horseWhip;						//鞭子

	/// <summary>
	/// Captured at construction; CompoundEquipProperty uses it to read equipment levels.
	/// </summary>
	private CGameData objGameData;				//数据访问接口

	/// <summary>
	/// Each equipment string array needs at least eight fields. The first three are decimal factors
	/// (power, speed, stamina), parsed with invariant culture so '.' is the decimal separator. The
	/// other five are integer prices.
	/// </summary>
	public HorseInformation(int id, float maxSpeed, float maxStamina, float initPower, 
	                        float initSpeed, float initStamina, int starCount, int price, 
	                        int unlockLevelCount, string name, string[] rein,  string[] saddle, string[] shoe, string[] whip)
	{
		//获取数据访问接口
		objGameData = CGameData.GetInstance();

		//初始化
		this.id = id;
		fMaxSpeed = maxSpeed;
		fMaxStamina = maxStamina;
		fInitPower = initPower;
		fInitSpeed = initSpeed;
		fInitStamina = initStamina;
		iStarCount = starCount;
		iPrice = price;
		strName = name;
		iUnlockLevelCount = unlockLevelCount;

		//配件初始
		horseRein 	= new Equip(float.Parse(rein[0], CultureInfo.InvariantCulture),   float.Parse(rein[1], CultureInfo.InvariantCulture),   float.Parse(rein[2], CultureInfo.InvariantCulture),   
		                        int.Parse(rein[3]),   int.Parse(rein[4]),   int.Parse(rein[5]), 
		                        int.Parse(rein[6]),   int.Parse(rein[7]));
		horseSaddle = new Equip(float.Parse(saddle[0], CultureInfo.InvariantCulture), float.Parse(saddle[1], CultureInfo.InvariantCulture), float.Parse(saddle[2], CultureInfo.InvariantCulture), 
		                        int.Parse(saddle[3]), int.Parse(saddle[4]), int.Parse(saddle[5]), 
		                        int.Parse(saddle[6]), int.Parse(saddle[7]));
		horseShoe 	= new Equip(float.Parse(shoe[0], CultureInfo.InvariantCulture),   float.Parse(shoe[1], CultureInfo.InvariantCulture),   float.Parse(shoe[2], CultureInfo.InvariantCulture),  
		                        int.Parse(shoe[3]),   int.Parse(shoe[4]),   int.Parse(shoe[5]), 
		                        int.Parse(shoe[6]),   int.Parse(shoe[7]));
		// Every field is assigned before CompoundEquipProperty runs, because a struct constructor
		// must assign all fields before calling an instance method; any new field has to be
		// assigned above this point.
		horseWhip	= new Equip(float.Parse(whip[0], CultureInfo.InvariantCulture),   float.Parse(whip[1], CultureInfo.InvariantCulture),   float.Parse(whip[2], CultureInfo.InvariantCulture),   
		                        int.Parse(whip[3]),   int.Parse(whip[4]),   int.Parse(whip[5]), 
		                        int.Parse(whip[6]),   int.Parse(whip[7]));

		//装备属性叠加
		CompoundEquipProperty();
	}

	/// <summary>
	/// 马匹装备属性叠加
	/// </summary>
	private void CompoundEquipProperty()
	{
		// Each bonus is factor × level, summed over the four pieces. For example, a rein speed
		// factor of 0.5 at level 2 plus a whip speed factor of 0.2 at level 3 raises fInitSpeed by
		// 0.5·2 + 0.2·3 = 1.6. Only fInitSpeed, fInitPower and fMaxStamina change; fMaxSpeed and
		// fInitStamina keep their table values.
		int reinLevel		= objGameData.GetEquipLevelOfHorse(id, EQUIP_NAME.enum_equip_rein);
		int saddleLevel 	= objGameData.GetEquipLevelOfHorse(id, EQUIP_NAME.enum_equip_saddle);
		int shoeLevel		= objGameData.GetEquipLevelOfHorse(id, EQUIP_NAME.enum_equip_shoe);
		int whipLevel		= objGameData.GetEquipLevelOfHorse(id, EQUIP_NAME.enum_equip_whip);

		//速度叠加
		fInitSpeed += horseRein.ariseSpeedFactor * reinLevel + horseSaddle.ariseSpeedFactor * saddleLevel
			        + horseShoe.ariseSpeedFactor * shoeLevel + horseWhip.ariseSpeedFactor * whipLevel;
		
		//动力叠加
		fInitPower += horseRein.arisePowerFactor * reinLevel + horseSaddle.arisePowerFactor * saddleLevel
			        + horseShoe.arisePowerFactor * shoeLevel + horseWhip.arisePowerFactor * whipLevel;
		
		//耐力叠加
		fMaxStamina += horseRein.ariseStaminaFactor * reinLevel + horseSaddle.ariseStaminaFactor * saddleLevel
			         + horseShoe.ariseStaminaFactor * shoeLevel + horseWhip.ariseStaminaFactor * whipLevel;
	}
}

/// <summary>
/// 游戏内马匹数据
/// </summary>
public class PlayerHorseData
{
	/// <summary>
	/// Indexed by horse id: entry i was built with id i, and that id is the key for the
	/// equipment-level lookups.
	/// </summary>
	public static HorseInformation[] 	arrHorseInformation;			//存储马匹数据
	public static HorseInformation[] 	arrOriData;
	
	//从表格加载体力数据
	public static void Init ()
	{
		// Fixed at six horses. If the horse table has fewer rows, the remaining entries stay as
		// default structs with zero stats and null strings and arrays.
		arrHorseInformation = new HorseInformation[6];
		arrOriData = new HorseInformation[6];

		TextAsset textAsset = ( TextAsset )Resources.Load ( "Data/unlockHorseInfo" );
		string horseText = textAsset.text;
		Resources.UnloadAsset(textAsset);
		// Records are separated by '|', and fields inside a record by ','.
		string[] horseArr = horseText.Split (new char[]{ '|' });
		
		TextAsset textAssetEq = ( TextAsset )Resources.Load ( "Data/equipData" );
		string equipText = textAssetEq.text;
		Resources.UnloadAsset(textAssetEq);
		string[] equipArr = equipText.Split (new char[]{ '|' });

		//数据总长度
		int dataLength = 24;
		
		string zero = string.Empty + 0;
		//拆分的数据
		int 	horseIndex=0;
		int 	length = horseArr.Length;
		// Each horse uses four consecutive equipment records in the order rein, saddle, shoe,
		// whip. So i = 0, 4, …, 20 covers six horses, and the equipment table needs at least 24
		// records.
		for(int i = 0; i < dataLength; i += 4)
		{
			if(horseIndex >= length)
			{
				break;
			}
			
			// Horse fields: 0 max speed, 1 max stamina, 2 power, 3 initial speed, 4 initial
			// stamina (parsed as an integer, so it must be whole), 5 star count, 6 price, 7 unlock
			// level, 8 name.
			string[] horseTemp 	= horseArr[horseIndex].ToString().Split(new char[]{','});
			string[] reinTemp 	= equipArr[i].ToString().Split(new char[]{','});
			string[] saddleTemp = equipArr[i+1].ToString().Split(new char[]{','});
			string[] shoeTemp 	= equipArr[i+2].ToString().Split(new char[]{','});
			string[] whipTemp 	= equipArr[i+3].ToString().Split(new char[]{','});
			
			// Blank fields become "0" so the numeric parses do not fail on empty cells. The loop
			// runs over the rein record's field count, so the saddle, shoe and whip records need
			// at least as many fields.
			for(int m=0; m<reinTemp.Length; m++)
			{
				if(reinTemp[m].Equals(string.Empty))
				{
					reinTemp[m] = zero;
				}
				
				if(saddleTemp[m].Equals(string.Empty))
				{
					saddleTemp[m] = zero;
				}
				
				if(shoeTemp[m].Equals(string.Empty))
				{
					shoeTemp[m] = zero;
				}
				
				if(whipTemp[m].Equals(string.Empty))
				{
					whipTemp[m] = zero;
				}
			}
			
			arrHorseInformation[horseIndex] = new HorseInformation(horseIndex,
			                                        		 float.Parse(horseTemp[0], CultureInfo.InvariantCulture),
															 float.Parse(horseTemp[1], CultureInfo.InvariantCulture),
															 float.Parse(horseTemp[2], CultureInfo.InvariantCulture),
															 float.Parse(horseTemp[3], CultureInfo.InvariantCulture),
															 int.Parse(horseTemp[4]),
															 int.Parse(horseTemp[5]),
															 int.Parse(horseTemp[6]),
															 int.Parse(horseTemp[7]),
															 horseTemp[8].ToString(),
															 reinTemp, saddleTemp, shoeTemp, whipTemp);
			horseIndex++;
		}
		
		//最开始的马匹数据
		for(int i=0; i<6; i++)
		{
			// HorseInformation is a struct, so this copies its values, including the equipment
			// bonuses applied during construction; the Equip price arrays inside are still shared
			// references.
			arrOriData[i] = arrHorseInformation[i];
		}
	}
}
