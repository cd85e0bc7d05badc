/*
 * Declares an empty component with no fields, state or per-frame behaviour.
 */
using UnityEngine;

public class LoadingUi : MonoBehaviour {
}
