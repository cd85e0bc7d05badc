/*
 * Doubles the playback speed of the walkOfHorse clip at start and can play the
 * FirstFrameMoveOfPlayer clip.
 */
using UnityEngine;
public class CBeginAnimationOfPlayer : MonoBehaviour
{
	private void Start()
	{
		base.animation["walkOfHorse"].speed = 2f;
	}

	private void Update()
	{
	}

	private void FirstFrameAnimation()
	{
		base.animation.Play("FirstFrameMoveOfPlayer");
	}
}
