/*
 * Spawns the TreeParent prefab at scene start, but only when the device is set to high
 * configuration.
 */
using UnityEngine;

public class CreateTree : MonoBehaviour 
{
	void Awake () 
	{
		if( CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_HighConfiguration )
		{
			Object oResourceLoad = Resources.Load("TreeParent", typeof(GameObject) ); 
			GameObject oTreeLod = UnityEngine.Object.Instantiate(oResourceLoad) as GameObject;
		}
	}
}
