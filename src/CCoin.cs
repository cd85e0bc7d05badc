/*
 * Coin pickup that applies enum_Coin through DealCollision on contact. While bFlyToPlayer is set,
 * it slides each frame toward the horse at index CommonData.m_AiCount in GameLogic's horse list,
 * moving faster the closer it gets.
 */
using UnityEngine;

public class CCoin : BaseEquipment {
	
	
	// Use this for initialization
	void Start () 
	{
		m_bEnable = true;
		m_euSkill = ENUM_SKILL.enum_Coin;
		InitData();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Rotate();
        ActiveToolInTime();
		//当某个对象吃取收集金币时
        if (bFlyToPlayer)
        {
			
            vtPlayerPos = GameLogic.instance.m_InstanHorse.m_arrHorsePos[CommonData.m_AiCount].transform.position;
            vtPlayerPos.y = transform.position.y;
            vtFlyDirection = vtPlayerPos - transform.position;
            // The move is speed * deltaTime as a fraction of the remaining horizontal gap, cut to
            // thousandths. For example, speed 12.5 and deltaTime 0.02 give step 250, so the coin
            // covers a quarter of the gap this frame; x and z are then truncated to three
            // decimals.
            step = (int)(GetSpeedFly() * Time.deltaTime * 1000);
            vtFlyStep = vtFlyDirection * (step * 0.001f);
            
            step = (int)(vtFlyStep.x * 1000);
            vtFlyStep.x = step * 0.001f;

            step = (int)(vtFlyStep.z * 1000);
            vtFlyStep.z = step * 0.001f; 
            transform.position += vtFlyStep;
        }

	}

	
	private Vector3 vtFlyDirection;
	private Vector3 vtPlayerPos;
	private float speed = 0.0f;
	private int step = 0;
	private Vector3 vtFlyStep;
	
	float GetSpeedFly()
	{ 
		// Squared horizontal distance divided by 10, subtracted from 15: at distance 5 the speed
		// is 15 - 2.5 = 12.5.
		float dis = (vtPlayerPos.x-transform.position.x)*(vtPlayerPos.x-transform.position.x)
			+(vtPlayerPos.z - transform.position.z)*(vtPlayerPos.z - transform.position.z);
		dis = dis/10.0f; 
		return (15.0f-dis);
	}
	
	void OnCollisionEnter(Collision other) 
	{
		if (!m_bEnable) return;
		DealCollision(other, (int)m_euSkill);

		// Once touched, the coin stops flying, so the hidden coin does not keep moving toward the
		// horse.
		bFlyToPlayer = false;
		if (other.gameObject.layer == 21)
		{
			m_oAudio.PlaySound(EuAudioType.enum_type_gain_coin);
		}

        if ((ChooseLevel.m_iLevelNum + 1) % 6 == 0)
        {
            Invoke("DisableGameObject", 0.2f);
        }
		
	}
    

    void DisableGameObject()
    {
        gameObject.SetActiveRecursively(false);
    }
}
