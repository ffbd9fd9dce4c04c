/*
 * Holds the reflection at world height mFixedY while it moves horizontally with its parent.
 */
using UnityEngine;

public class RedBallReflection : MonoBehaviour
{
	public float mFixedY;

	private Transform mTransform;

	private void Start()
	{
		mTransform = transform;
	}

	private void Update()
	{
		mTransform.position = new Vector3(0f, mFixedY, 0f);
		// Keeps the local y produced by the world height above, and zeroes local x and z so the
		// reflection follows its parent.
		mTransform.localPosition = new Vector3(0f, mTransform.localPosition.y, 0f);
	}
}
