/*
 * Plays a frightened reaction on the title ball. A hit while in Normal starts AfraidStart, and a
 * hit during AfraidBack jumps back to AfraidNormal. Once AfraidNormal has lasted one second of
 * fixed time, AfraidBack is played.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntryBall : MonoBehaviour
{
    private const string ANIMATION_NORMAL = "Normal";
    private const string ANIMATION_AFRAID_START = "AfraidStart";
    private const string ANIMATION_AFRAID_NORMAL = "AfraidNormal";
    private const string ANIMATION_AFRAID_BACK = "AfraidBack";

    public Animator mAnimator;
    private float mAfraidNormalTime;

    void Start()
    {
    }

    void FixedUpdate()
    {
        if (mAnimator.GetCurrentAnimatorStateInfo(0).IsName(ANIMATION_AFRAID_NORMAL))
        {
            mAfraidNormalTime += Time.fixedDeltaTime;
            // The timer is reset only on a collision, so each new hit gives AfraidNormal one more
            // full second.
            if (mAfraidNormalTime >= 1f)
            {
                mAnimator.Play(ANIMATION_AFRAID_BACK, 0, 0f);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // The timer is reset before the state checks, so a hit in any state restarts the
        // one-second count.
        mAfraidNormalTime = 0f;
        AnimatorStateInfo animatorInfo = mAnimator.GetCurrentAnimatorStateInfo(0);
        if (animatorInfo.IsName(ANIMATION_NORMAL))
        {
            mAnimator.Play(ANIMATION_AFRAID_START, 0, 0f);
        }
        else if (animatorInfo.IsName(ANIMATION_AFRAID_BACK))
        {
            mAnimator.Play(ANIMATION_AFRAID_NORMAL, 0, 0f);
        }
    }
}
