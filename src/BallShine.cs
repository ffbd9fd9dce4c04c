/*
 * Resets world rotation every frame after other updates, so the highlight never rolls with its
 * parent.
 */
using UnityEngine;

public class BallShine : MonoBehaviour
{
	private Transform mTransform;

	private void Start()
	{
		mTransform = transform;
	}

	private void LateUpdate()
	{
		mTransform.eulerAngles = Vector3.zero;
	}
}
