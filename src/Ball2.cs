/*
 * Drives a ball's Animator from its walking direction. Entering play starts the pre-stop clip,
 * reset jumps to the stop clip, and each play update switches between the run and stop sequences.
 */
using UnityEngine;

public class Ball2 : Ball {
    private const string ANIMATION_BEFORE_RUN = "BallBeforeRun";
    private const string ANIMATION_RUN = "BallRun";

    private const string ANIMATION_WALK = "BallWalk";

    private const string ANIMATION_BEFORE_STOP = "BallBeforeStop";

    private const string ANIMATION_RUN_STOP = "BallRunStop";
    private const string ANIMATION_WALK_STOP = "BallWalkStop";

    private const string ANIMATION_STOP = "BallStop";

    private const string ANIMATION_IDLE = "BallIdle";

    public Animator mAnimator;

    #region Ball
    public override void OnStateShow() {
        mAnimator.Play(ANIMATION_BEFORE_STOP, 0, 0);
    }

    /// <summary>
    /// Acts only on a mismatch. A stop-family clip while walking right starts BallBeforeRun, and a
    /// run-family clip while not walking right starts BallBeforeStop. Every other case, BallIdle
    /// included, leaves the running clip alone.
    /// </summary>
    public override void OnStatePlay() {
        AnimatorStateInfo state = mAnimator.GetCurrentAnimatorStateInfo(0);
        bool isRun = state.IsName(ANIMATION_BEFORE_RUN) || state.IsName(ANIMATION_RUN) || state.IsName(ANIMATION_WALK);
        bool isStop = state.IsName(ANIMATION_BEFORE_STOP) || state.IsName(ANIMATION_RUN_STOP) || state.IsName(ANIMATION_WALK_STOP) || state.IsName(ANIMATION_STOP);

        if(isStop && mWalkRight) {
            mAnimator.Play(ANIMATION_BEFORE_RUN, 0, 0);
        } else if(isRun && !mWalkRight) {
            mAnimator.Play(ANIMATION_BEFORE_STOP, 0, 0);
        }
    }

    public override void OnReset() {
        mAnimator.Play(ANIMATION_STOP, 0, 0);
    }
    #endregion
}
