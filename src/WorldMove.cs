/*
 * Moves a repeating background along x in fixed steps behind the ball, in LateUpdate so it uses
 * the ball's position after this frame's movement.
 */
using UnityEngine;

public class WorldMove : MonoBehaviour
{
    public Transform mBallTransform;
    public float mSpeed = 1f;
    public float mAddToX = 4f;
    public float mWidth = 12.8f;

    private Transform mTransform;
    private Vector3 mPosition;

    void Awake()
    {
    }

    void Start()
    {
        mTransform = transform;
        mPosition = mTransform.position;
    }

    void LateUpdate()
    {
        // Positions left of -4 are clamped to -4.
        float x = (mBallTransform.position.x < -4f) ? -4f : mBallTransform.position.x;
        // A positive lock value overrides the ball's position; Entry sets -1 to turn the lock off.
        if (BALL_LOCK_MAX_X > 0)
        {
            x = BALL_LOCK_MAX_X;
        }
        // This snaps to a multiple of the tile span. With speed 1, width 12.8, offset 4 and ball x
        // 10: 14 - (14 % 12.8) = 12.8.
        mPosition.x = x + mAddToX - ((x + mAddToX) % (mWidth / mSpeed)) * mSpeed;
        mTransform.position = mPosition;
    }

    public static float BALL_LOCK_MAX_X = -1f;
}
