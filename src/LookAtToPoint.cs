/*
 * Every frame, after Update, sets a Z-only rotation so the object's up side points at
 * mTargetTransform, using the angle from LookAt.
 */
using UnityEngine;
public class LookAtToPoint : MonoBehaviour
{
    public Transform mTargetTransform;
    private Transform mTransform;
    private void Start()
    {
        mTransform = transform;
    }
    private void LateUpdate()
    {
        mTransform.rotation = Quaternion.Euler(0, 0, LookAt(mTransform.position, mTargetTransform.position));
    }
    public static float LookAt(Vector3 position,Vector3 targetPosition)
    {
        Vector3 offset = targetPosition - position;
        offset.Normalize();
        float rotZ = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
        // Atan2 measures from +X; subtracting 90 turns +Y toward the target instead, e.g. a target
        // straight above gives 90 - 90 = 0.
        return rotZ - 90;
    }
}
