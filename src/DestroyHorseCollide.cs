/*
 * On Awake, only on the small-phone configuration, destroys every GameObject listed in arrCollide,
 * clears those slots, then requests unloading of unused assets.
 */
using System;
using UnityEngine;
public class DestroyHorseCollide : MonoBehaviour
{
	public GameObject[] arrCollide;

	private void Awake()
	{
		if (CFileData.euPhoneConfiguration == EuPhoneConfiguration.enum_config_smallphone && this.arrCollide != null)
		{
			int count = this.arrCollide.Length;
			for (int i = 0; i < count; i++)
			{
				UnityEngine.Object.Destroy(this.arrCollide[i]);
				this.arrCollide[i] = null;
			}
			Resources.UnloadUnusedAssets();
		}
	}
}
