/*
 * Gives Ball5 access to the red ball list. From level 74 on, it replaces the normal level end with
 * the ball's end-game walk.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level5 : Levels {
    public List<RedBall> RedBalls {
        get {
            return mRedBalls;
        }
    }

    /// <summary>
    /// Returns true below level 74. From 74 on, it sets the fade state to 3, starts the ball's end
    /// walk and returns false.
    /// </summary>
    public override bool OnEndLevel() {

        if(mCurrentLevel < 74) {
            return true;
        } else {
            mFadeEffectState = 3;
            mBall.OnEndGame();

            return false;
        }
    }

    /// <summary>
    /// Called when the ball's completed clip ends; it advances the level and starts the effect.
    /// </summary>
    public void OnBallCompleted() {
        mCurrentLevel++;
        StartFaceEffect();
    }
}
