/*
 * Holds one AI horse's tuning values: speed and stamina limits, initial stamina, speed and power,
 * consumption weights, and jump probability.
 */
using UnityEngine;

public struct HorseData
{
	public float fSpeedLimit;		//速度上限
	public float fStaminaLimit;		//体力上限

	public float fInitStamina;		//初始体力
	public float fInitSpeed;		//初始速度
	public float fInitPower;		//初始动力

	public float fStaminaAssign;	//体力消耗比重
	public float fSprintAssign;		//冲刺消耗比重

	public float fJumpProbability;	//跳跃概率

	/// <summary>
	/// The parameters take the initial values in the order power, speed, stamina, which differs
	/// from the field order; each is stored in its matching field.
	/// </summary>
	public HorseData(float speedLimit, float staminaLimit, float powerInit, float speedInit, float staminaInit, 
	                 float staminaAssign, float sprintAssign, float jumpProbability)
	{
		fSpeedLimit = speedLimit;
		fStaminaLimit = staminaLimit;

		fInitPower = powerInit;
		fInitSpeed = speedInit;
		fInitStamina = staminaInit;

		fStaminaAssign = staminaAssign;
		fSprintAssign = sprintAssign;

		fJumpProbability = jumpProbability;
	}
}
