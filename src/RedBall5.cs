/*
 * Turns a part of the red ball toward the player's ball each update. Once the ball is within 4
 * units horizontally, it raises that part by 0.2 and lights it. OnReset returns everything to
 * idle.
 */
using UnityEngine;

public class RedBall5 : RedBall {
    public const float START_DISTANCE = 8f;
    public const float END_DISTANCE = 4f;

    public const int STATE_IDLE = 0;
    public const int STATE_MOVE = 1;
    public const int STATE_LIGHTING = 2;

    public GameObject mLifeLight;
    public Transform mLifeTransform;

    public Transform mLifeCenterTransform;

    private float mTimer;

    private int mState; 
    
    #region RedBall
    public override void OnUpdate() {
        Vector2 direction = mBallTransform.position - mLifeCenterTransform.position;
        direction.Normalize();

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        // The 90 degree offset points the center's local up, not its right, toward the ball.
        mLifeCenterTransform.rotation = Quaternion.Euler(0, 0, angle - 90);

        // A signed horizontal gap; it is 4 or less once the ball is within 4 units or has passed
        // this red ball.
        float distance = mLifeCenterTransform.position.x - mBallTransform.position.x;

        if(mState == STATE_IDLE) {
            if(distance <= END_DISTANCE)
                mState = STATE_MOVE;
        } else if(mState == STATE_MOVE) {
            // At 15 per second the timer reaches 1 in about 0.067 seconds. SmoothStep then has the
            // part at its full 0.2 height, the light turns on, and the state stays lighting until
            // reset.
            mTimer += 15f * Time.deltaTime;

            mLifeTransform.localPosition = new Vector2(0, Mathf.SmoothStep(0, .2f, mTimer));

            if(mTimer >= 1) {
                mLifeLight.SetActive(true);
                mState = STATE_LIGHTING;
            }
        } else if(mState == STATE_LIGHTING) {
            
        }
    }

    public override void OnReset() {
        mState = STATE_IDLE;
        mTimer = 0;
        mLifeLight.SetActive(false);
        mLifeTransform.localPosition = Vector2.zero;
    }
    #endregion
}
