/*
 * Exposes public Renderer fields for the horse and for the person.
 */
using UnityEngine;
public class HourseMaterial : MonoBehaviour
{
	public Renderer horseMaterial;

	public Renderer personMaterial;
}
