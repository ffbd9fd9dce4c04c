/*
 * Passes end-of-clip calls received on this object to the linked Ball5, which moves its animation
 * state on from them.
 */
using UnityEngine;

public class Level5BallLife : MonoBehaviour {
    public Ball5 mBall;

    public void OnEndStartAnimation() {
        mBall.OnEndStartAnimation();
    }

    public void OnEndStopSmallAnimation() {
        mBall.OnEndStopSmallAnimation();
    }

    public void OnEndStopAnimation() {
        mBall.OnEndStopAnimation();
    }

    public void OnEndCompletedAnimation() {
        mBall.OnEndCompletedAnimation();
    }
}
