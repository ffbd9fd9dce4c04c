/*
 * Spins the object about its local Z axis at mSpeed degrees per second, independent of frame rate.
 */
using UnityEngine;
public class WorldRotate : MonoBehaviour
{
    private Transform mTransform;
    public float mSpeed = 1f;
    private void Start()
    {
        mTransform = transform;
    }
    private void Update()
    {
        mTransform.Rotate(Vector3.forward, Time.deltaTime*mSpeed);
    }
}
