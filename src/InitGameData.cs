using UnityEngine;

public class InitGameData : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		LevelInformation.Init ();
		PlayerHorseData.Init ();
	} 
}
