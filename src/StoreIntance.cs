/*
 * Holds a reference to a store UI object for other components.
 */
using UnityEngine;

public class StoreIntance : MonoBehaviour {

	public GameObject objStoreUi;
}
