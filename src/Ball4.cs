/*
 * Ball variant that sets its own move loop start and end times.
 */
using UnityEngine;

public class Ball4 : Ball {

    public override void OnInit() {
        mMoveLoopStartTime = 2f;
        mMoveLoopEndTime = 2.5f;
    }
}
