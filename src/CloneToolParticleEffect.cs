/*
 * Pre-instantiates, for the current level, one coin, power, speed, splash and dust effect per id
 * under a shared parent, all inactive at the origin. Callers show an effect by id with a Set
 * method and hide it with the matching ReSet method. On the small-phone configuration no effects
 * are created and the arrays stay null.
 */
using System;
using UnityEngine;

public class CloneToolParticleEffect:MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy only if it still points at this object, so a
	/// newer instance is not wiped by an older one being destroyed.
	/// </summary>
	public static CloneToolParticleEffect instance ;
	
	GameObject[] arrParticleCoin;
	GameObject[] arrParticlePower;
	GameObject[] arrParticleSpeed;
	GameObject[] arrParticleSplash;
	GameObject[] arrParticleDust;
	/// <summary>
	/// Static, so it keeps the last count set by any instance and bounds the id checks in every Set
	/// and ReSet method.
	/// </summary>
	static int nCount;
	bool bEnableParticleEffect;
	
	void Awake()
	{
		instance = this;
		
		if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone) 
		{
			bEnableParticleEffect = false;
		}
		else 
		{
			bEnableParticleEffect = true;	
		}
	
		CreateParticle();
	
	}
	
	void OnDestroy()
	{
		if (instance == this) 
		{
			instance = null;	
		}
	}
	
	
	void CreateParticle()
	{
		if (!bEnableParticleEffect) 
		{
			return;	
		}
		
		// Pool size comes from the chosen level's sPersonCount, giving each id its own slot of
		// every effect; with a count of 4, ids 0 to 3 each own five effect objects.
		nCount = LevelInformation.arrLevel[ChooseLevel.m_iLevelNum].sPersonCount;
		
		arrParticleCoin = new GameObject[nCount];
		arrParticlePower = new GameObject[nCount];
		arrParticleSpeed = new GameObject[nCount];
		arrParticleSplash = new GameObject[nCount];
		arrParticleDust = new GameObject[nCount];
		
		UnityEngine.Object tGainCoinEffect = Resources.Load("Scene/Particle/GainCoinEffect",typeof(GameObject));
		UnityEngine.Object tGainPowerEffect = Resources.Load("Scene/Particle/GainPowerEffect",typeof(GameObject));
		UnityEngine.Object tGainSpeedEffect = Resources.Load("Scene/Particle/GainSpeedEffect",typeof(GameObject));
		UnityEngine.Object tSplashEffect = Resources.Load("Scene/Particle/splash",typeof(GameObject));
		UnityEngine.Object tDustEffect = Resources.Load("Scene/Particle/dust",typeof(GameObject));
		
		// Only groups the pooled objects in the scene hierarchy; its position plays no part, since
		// every effect's world position is set directly.
		GameObject gParent = new GameObject("ParticleParent");

		for (int i = 0; i < nCount; ++i) 
		{
			arrParticleCoin[i] = Instantiate(tGainCoinEffect) as GameObject;
			// Deactivated straight after instantiation so nothing plays before a Set call places
			// it.
			arrParticleCoin[i].SetActiveRecursively(false);
			arrParticleCoin[i].transform.parent = gParent.transform;
			arrParticleCoin[i].name = "GainCoinEffect";
			arrParticleCoin[i].transform.position = Vector3.zero;
			
			arrParticlePower[i] = Instantiate(tGainPowerEffect) as GameObject;
			arrParticlePower[i].SetActiveRecursively(false);
			arrParticlePower[i].transform.parent = gParent.transform;
			arrParticlePower[i].name = "GainPowerEffect";
			arrParticlePower[i].transform.position = Vector3.zero;
			
			arrParticleSpeed[i] = Instantiate(tGainSpeedEffect) as GameObject;
			arrParticleSpeed[i].SetActiveRecursively(false);
			arrParticleSpeed[i].transform.parent = gParent.transform;
			arrParticleSpeed[i].name = "GainSpeedEffect";
			arrParticleSpeed[i].transform.position = Vector3.zero;
			
			arrParticleSplash[i] = Instantiate(tSplashEffect) as GameObject;
			arrParticleSplash[i].SetActiveRecursively(false);
			arrParticleSplash[i].transform.parent = gParent.transform;
			arrParticleSplash[i].name = "splash";
			arrParticleSplash[i].transform.position = Vector3.zero;
			
			arrParticleDust[i] = Instantiate(tDustEffect) as GameObject;
			arrParticleDust[i].SetActiveRecursively(false);
			arrParticleDust[i].transform.parent = gParent.transform;
			arrParticleDust[i].name = "dust";
			arrParticleDust[i].transform.position = Vector3.zero;
			

		}
	}
	
	/// <summary>
	/// Reactivates and moves the same pooled object, so a second call for an id that is already
	/// showing moves that effect rather than adding another one.
	/// </summary>
	public void SetParticleCoinPos(int id, Vector3 vtPos)
	{
		if (id < nCount && arrParticleCoin[id] != null) 
		{
			arrParticleCoin[id].SetActiveRecursively(true);
			arrParticleCoin[id].transform.position = vtPos;
		}
	}
	
	public void ReSetParticleCoinPos(int id)
	{
		if (id < nCount && arrParticleCoin[id] != null) 
		{
			// Returns the object to its inactive state at the origin, ready for the next Set call
			// with the same id.
			arrParticleCoin[id].SetActiveRecursively(false);
			arrParticleCoin[id].transform.position = Vector3.zero;
		}
	}
	
	public void SetParticlePowerPos(int id, Vector3 vtPos)
	{
		if (id < nCount && arrParticlePower[id] != null) 
		{
			arrParticlePower[id].SetActiveRecursively(true);
			arrParticlePower[id].transform.position = vtPos;
		}
		
	}
	
	public void ReSetParticlePowerPos(int id)
	{
		if (id < nCount && arrParticlePower[id] != null) 
		{
			arrParticlePower[id].SetActiveRecursively(false);
			arrParticlePower[id].transform.position = Vector3.zero;
		}
	}
	
	public void SetParticleSpeedPos(int id, Vector3 vtPos)
	{
		if (id < nCount && arrParticleSpeed[id] != null) 
		{
			arrParticleSpeed[id].SetActiveRecursively(true );
			arrParticleSpeed[id].transform.position = vtPos;
		}
	}
	
	public void ReSetParticleSpeedPos(int id)
	{
		if (id < nCount && arrParticleSpeed[id] != null) 
		{
			arrParticleSpeed[id].SetActiveRecursively(false);
			arrParticleSpeed[id].transform.position = Vector3.zero;
		}
	}
	
	public void SetParticleSplashPos(int id, Vector3 vtPos)
	{
		if (id < nCount && arrParticleSplash[id] != null) 
		{
			arrParticleSplash[id].SetActiveRecursively(true);
			// Splash is snapped to ground height, for example (3, 1.5, 8) becomes (3, 0, 8); vtPos
			// is a struct copy, so the caller's vector is unchanged.
			vtPos.y = 0;
			arrParticleSplash[id].transform.position = vtPos;
		}
	}
	
	public void ReSetParticleSplashPos(int id)
	{
		if (id < nCount && arrParticleSplash[id] != null) 
		{
			arrParticleSplash[id].SetActiveRecursively(false);
			arrParticleSplash[id].transform.position = Vector3.zero;
		}
	}
	
	public void SetParticleDustPos(int id, Vector3 vtPos)
	{
		if (id < nCount && arrParticleDust[id] != null) 
		{
			// Dust is flattened to y = 0 in the same way as splash, here before activation rather
			// than after.
			vtPos.y = 0;
			arrParticleDust[id].SetActiveRecursively(true);
			arrParticleDust[id].transform.position = vtPos;
		}
	}
	
	public void ReSetParticleDustPos(int id)
	{
		if (id < nCount && arrParticleDust[id] != null) 
		{
			arrParticleDust[id].SetActiveRecursively(false);
			arrParticleDust[id].transform.position = Vector3.zero;
		}
	}
}
