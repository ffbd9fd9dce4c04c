/*
 * Maps a level number to one of the Level_N methods. Each one configures a RedBall through its
 * setters and returns the Vector2 position for the ball with a given index. Set must run first: it
 * creates the single shared instance on demand, zeroes mGlobalX and finds the method by name
 * through reflection. Call then invokes that method on the shared instance. Most levels place
 * balls in groups of 2 to 5 indices, add a per-level step to mGlobalX at each group's first index,
 * and return x = 0.88 * index + mGlobalX, so indices must be requested in rising order and once
 * each. Levels 70 to 74 replay randomly chosen levels 50 to 69 in groups of five.
 */
using System;
using System.Reflection;
using UnityEngine;

public class LevelFuncs
{
    /// <summary>
    /// Created once and reused by every Set and Call, so mGlobalX and mLastFunc carry over between
    /// calls; Set resets only mGlobalX.
    /// </summary>
    private static LevelFuncs mInstance;

    /// <summary>
    /// Holds the method chosen by the latest Set; it is null when no public method named Level_
    /// plus the number exists, and Call then throws a NullReferenceException.
    /// </summary>
    private static MethodInfo mMethodInfo;

    /// <summary>
    /// Running x offset that the level methods add to; each increment at a group's first index
    /// pushes that group and all later ones to the right.
    /// </summary>
    private float mGlobalX = 0.0f;

    public LevelFuncs()
    {
    }

    public static void Set(int level)
    {
        if (mInstance == null)
        {
            mInstance = new LevelFuncs();
        }

        // Zeroed here so a new or replayed level starts its x offsets from the origin again.
        mInstance.mGlobalX = 0.0f;
        // GetMethod with only a name searches public members, so Set(5) finds Level_5, and any
        // number outside 0 to 74 yields null.
        mMethodInfo = mInstance.GetType().GetMethod("Level_" + level);
    }

    public static Vector2 Call(RedBall rb, int index)
    {
        // Packs ball and index into the argument array and unboxes the returned Vector2; an
        // exception thrown inside a level method surfaces wrapped in a TargetInvocationException.
        return (Vector2)mMethodInfo.Invoke(mInstance, new object[] { rb, index });
    }

    public Vector2 Level_0(RedBall ball, int index)
    {
        // Fixed spacing of 3.2 with no shared offset, e.g. index 2 gives (6.4, 1.6).
        return new Vector2(x: 3.2f * index, y: 1.6f);
    }

    //时间变慢1秒
    public Vector2 Level_1(RedBall ball, int index)
    {
        // Every ball gets identical SetCircle and SetTime values; only x differs, in steps of 4.8.
        ball.SetCircle(1.44f, 180f, 0f, 0, 0);
        ball.SetTime(1000f, 1000f);
        return new Vector2(x: 4.8f * index, y: 1.6f);
    }

    //来回运动一次
    public Vector2 Level_2(RedBall ball, int index)
    {
        // Every ball gets the same SetMoveX values and sits on y 0, 3.2 apart.
        ball.SetMoveX(1.6f, 0.8f);
        return new Vector2(x: 3.2f * index, y: 0f);
    }

    public Vector2 Level_3(RedBall ball, int index)
    {
        // Even indices get a higher jump speed plus a gravity override, odd ones only a lower jump
        // speed, so the two kinds alternate along x = 4.8 * index.
        if (index % 2 == 0)
        {
            ball.SetJumpSpeed(16f);
            ball.SetGravity(-32f);
        }
        else
        {
            ball.SetJumpSpeed(4.8f);
        }

        return new Vector2(x: 4.8f * index, y: 0f);
    }

    //看一会，时间变慢。时间变正常。
    //冒几个泡，消失几个泡
    public Vector2 Level_4(RedBall ball, int index)
    {
        ball.SetJumpSpeed(8f * 0.8f);
        ball.SetTime(2000f, 1000f);
        // Height follows a sine with a period of 8 indices, between 1.6 and 4.8: index 2 gives 3.2
        // + 1.6 = 4.8, index 6 gives 1.6.
        return new Vector2(x: 2.4f * index, y: 3.2f + 1.6f * Mathf.Sin(Mathf.PI / 4 * index));
    }

    //第一个小球在下的时候，起跳。
    public Vector2 Level_5(RedBall ball, int index)
    {
        // Balls come in pairs 0.88 apart, and the offset grows by 2.4 at each even index: index 0
        // gives x 2.4, index 1 gives 3.28, index 2 raises the offset to 4.8 for x 6.56.
        if (index % 2 == 0) mGlobalX += 3f * 0.8f;
        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //中间高度起跳
    public Vector2 Level_6(RedBall ball, int index)
    {
        // Step 2.24; only the first ball of each pair gets the 11.2 jump speed.
        if (index % 2 == 0)
        {
            mGlobalX += 2.8f * 0.8f;
            ball.SetJumpSpeed(14f * 0.8f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //2秒后起跳
    public Vector2 Level_7(RedBall ball, int index)
    {
        // Step 2.08; only the first ball of each pair gets SetTime.
        if (index % 2 == 0)
        {
            mGlobalX += 2.6f * 0.8f;
            ball.SetTime(2000f, 1000f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //左右移一下之后起跳
    public Vector2 Level_8(RedBall ball, int index)
    {
        if (index % 2 == 0)
        {
            mGlobalX += 2.4f * 0.8f;
        }

        // Integer division makes the choice alternate per pair: indices 0 and 1 use a 0.8 move, 2
        // and 3 use 1.6, and 4 and 5 use 0.8 again.
        int rem = (index / 2) % 2;
        if (rem == 0)
        {
            ball.SetMoveX(1f * 0.8f, 0.8f);
        }
        else
        {
            ball.SetMoveX(2f * 0.8f, 0.8f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //旋转起跳
    public Vector2 Level_9(RedBall ball, int index)
    {
        // Step 3.2; the two balls of a pair differ only in the sign of the second SetCircle
        // argument.
        if (index % 2 == 0)
        {
            mGlobalX += 4 * 0.8f;
            ball.SetCircle(1.44f, 135f, 0, 0, 0);
        }
        else
        {
            ball.SetCircle(1.44f, -135f, 0, 0, 0);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    //来回运动，一个看得到，一个看不到
    public Vector2 Level_10(RedBall ball, int index)
    {
        float y = 8f;
        if (index % 2 == 0)
        {
            mGlobalX += 2f * 0.8f;
            ball.SetGravity(-32f);
            ball.SetJumpSpeed(16f);
            ball.SetTime(2000f, 1000f);
        }
        else
        {
            ball.SetTime(2000f, 1000f);
            // index / 2 is integer division, so the phase changes once per pair: index 1 gives y
            // 8, index 3 gives 8 + 3.2 * sin(π/4) ≈ 10.26, while even balls stay at 8.
            y += 3.2f * Mathf.Sin(Mathf.PI / 4f * (index / 2));
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y);
    }

    //冒两个泡
    public Vector2 Level_11(RedBall ball, int index)
    {
        float y = 0f;
        if (index % 2 == 0)
        {
            mGlobalX += 3f * 0.8f;
        }

        // Only pairs with odd index / 2 (indices 2, 3, 6, 7, …) get SetCircle and height 1.6; the
        // rest stay at y 0.
        int rem = (index / 2) % 2;
        if (rem == 1)
        {
            ball.SetCircle(1.44f, 135f, 0, 0, 0);
            y = 1.6f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y);
    }

    public Vector2 Level_12(RedBall ball, int index)
    {
        if (index % 2 == 0)
        {
            mGlobalX += 3f * 0.8f;
        }

        // All balls share the same circle and move values; only x changes.
        ball.SetCircle(2.4f, 180f, 0, 0, 0);
        ball.SetMoveX(4.48f, 2.24f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 2.4f);
    }

    //再要位置
    public Vector2 Level_13(RedBall ball, int index)
    {
        // Same sine heights as Level_4, but x is grouped in pairs with a 1.12 step.
        float y = 3.2f + 1.6f * Mathf.Sin(Mathf.PI / 4f * index);
        if (index % 2 == 0)
        {
            mGlobalX += 1.4f * 0.8f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y);
    }

    public Vector2 Level_14(RedBall ball, int index)
    {
        float y = 0f;
        // Step 1.6; the even ball of each pair sits at y -1, the odd one at 0, and every ball gets
        // the same SetTime.
        if (index % 2 == 0)
        {
            mGlobalX += 1.6f;
            y = -1f;
        }

        ball.SetTime(10000, 1000);

        return new Vector2(x: 0.88f * index + mGlobalX, y);
    }

    public Vector2 Level_15(RedBall ball, int index)
    {
        // Groups are now three: the offset grows at indices 0, 3, 6, …, e.g. index 3 has offset
        // 4.8 and x 2.64 + 4.8 = 7.44.
        if (index % 3 == 0)
        {
            mGlobalX += 3f * 0.8f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_16(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 2.24f;
        }

        ball.SetMoveX(1.6f, 1.2f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //远处有小球
    public Vector2 Level_17(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 2.96f;
        }

        // (index / 3) % 2 flips the sign of the second SetCircle argument for every other triple.
        int rem = (index / 3) % 2;
        if (rem == 0)
        {
            ball.SetCircle(1.44f, 135f, 0, 0, 0);
        }
        else
        {
            ball.SetCircle(1.44f, -135f, 0, 0, 0);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    public Vector2 Level_18(RedBall ball, int index)
    {
        // Jump speed and gravity are set only for the first ball of each triple.
        if (index % 3 == 0)
        {
            mGlobalX += 2.08f;
            ball.SetJumpSpeed(12f);
            ball.SetGravity(-24f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_19(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 3.2f;
        }

        // Only the last ball of each triple (remainder 2) moves.
        if (index % 3 == 2)
        {
            ball.SetMoveX(3.2f, 1.44f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_20(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 1.92f;
            ball.SetTime(2000, 1000);
            ball.SetJumpSpeed(6.4f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //没有下落
    public Vector2 Level_21(RedBall ball, int index)
    {
        // The first ball of each triple gets SetAlpha, the other two SetTime; every height follows
        // 8 plus a sine of index.
        if (index % 3 == 0)
        {
            mGlobalX += 1.92f;
            ball.SetAlpha(0.5f, 500, 500);
        }
        else
        {
            ball.SetTime(2000f, 1000f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 8f + 1.6f * Mathf.Sin(Mathf.PI / 4 * index));
    }

    public Vector2 Level_22(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 3 * 0.8f;
        }

        // Parsed as (index / 3) % 2, so every second triple moves: indices 3–5, 9–11, ….
        if (index / 3 % 2 == 1)
        {
            ball.SetMoveX(3 * 0.8f, 0.96f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_23(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 1.6f;
        }

        // Only the middle ball of each triple gets the 11.2 jump speed.
        if (index % 3 == 1)
        {
            ball.SetJumpSpeed(11.2f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_24(RedBall ball, int index)
    {
        // Jump speed rises across each triple: 6.4, 8, 9.6.
        switch (index % 3)
        {
            case 0:
                mGlobalX += 1.6f;
                ball.SetJumpSpeed(6.4f);
                break;
            case 1:
                ball.SetJumpSpeed(8);
                break;
            case 2:
                ball.SetJumpSpeed(9.6f);
                break;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_25(RedBall ball, int index)
    {
        // The move values double from remainder 1 (0.96, 0.48) to remainder 2 (1.92, 0.96);
        // default takes every remainder other than 0 and 1.
        switch (index % 3)
        {
            case 0:
                mGlobalX += 2.88f;
                break;
            case 1:
                ball.SetMoveX(0.6f * 2 * 0.8f, 0.3f * 2 * 0.8f);
                break;
            default:
                ball.SetMoveX(1.2f * 2 * 0.8f, 0.6f * 2 * 0.8f);
                break;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //无尽
    public Vector2 Level_26(RedBall ball, int index)
    {
        if (index % 3 == 0)
        {
            mGlobalX += 1.6f;
        }

        ball.SetJumpSpeed(5.6f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_27(RedBall ball, int index)
    {
        int rem = index % 3;
        // index / 3 is already integer division, so FloorToInt leaves it unchanged; rot flips to
        // -1 for odd rounds.
        int rounds = Mathf.FloorToInt(index / 3);

        int rot = 1;
        if (rounds % 2 == 1)
        {
            rot = -1;
        }

        // The third SetCircle argument steps 0, 30, 60 across the triple and flips sign together
        // with rot.
        switch (rem)
        {
            case 0:
                mGlobalX += 4f;
                ball.SetCircle(1.92f, rot * 180, 0, 0, 0);
                break;
            case 1:
                ball.SetCircle(1.92f, rot * 180, rot * 30, 0, 0);
                break;
            case 2:
                ball.SetCircle(1.92f, rot * 180, rot * 60, 0, 0);
                break;
        }

        // x uses rounds instead of index, so a triple shares one x: round 0 sits at 4, round 1 at
        // 0.88 + 8 = 8.88.
        return new Vector2(x: 0.88f * rounds + mGlobalX, y: 2.08f);
    }

    public Vector2 Level_28(RedBall ball, int index)
    {
        // y is both the SetCircle first argument and the returned height.
        float y = 1.6f;
        switch (index % 3)
        {
            case 0:
                mGlobalX += 4.32f;
                ball.SetCircle(y, 180f, 90, 0, 0.0f);
                ball.SetMoveX(0f, 0.01f);
                break;
            case 1:
                ball.SetCircle(y, 180f, 0f, 0, 0.0f);
                break;
            case 2:
                ball.SetCircle(y, 180f, 180f, 0, 0.0f);
                break;
        }

        ball.SetTime(1500, 1000);
        // x is the offset alone, so the three balls of a group share x and differ only in the
        // third SetCircle argument: 90, 0, 180.
        return new Vector2(x: mGlobalX, y: y);
    }

    public Vector2 Level_29(RedBall ball, int index)
    {
        float y = 0f;
        if (index % 3 == 0)
        {
            mGlobalX += 2.88f;
        }

        // Only the middle ball of each triple is placed at y -1.
        if (index % 3 == 1)
        {
            y = -1f;
        }

        ball.SetJumpSpeed(8.8f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: y);
    }

    //两个小球
    public Vector2 Level_30(RedBall ball, int index)
    {
        // Groups of four from here on; the offset grows at indices 0, 4, 8, ….
        if (index % 4 == 0)
        {
            mGlobalX += 2.4f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //升降
    public Vector2 Level_31(RedBall ball, int index)
    {
        float y = 0f;
        if (index % 4 == 0)
        {
            mGlobalX += 2.24f;
        }

        // The first two balls of each four are raised to 0.24.
        if (index % 4 <= 1)
        {
            y = 0.24f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y);
    }

    //连跳
    public Vector2 Level_32(RedBall ball, int index)
    {
        if (index % 4 == 0)
        {
            mGlobalX += 2.4f;
            ball.SetJumpSpeed(6.4f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_33(RedBall ball, int index)
    {
        if (index % 4 == 0)
        {
            mGlobalX += 2.4f;
        }

        // The third SetCircle argument steps 0, 30, 60, 90 across each four.
        ball.SetCircle(1.44f, 180f, 30f * (index % 4), 0, 0);
        ball.SetMoveX(0f, 0.01f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    //看一会轨迹。
    public Vector2 Level_34(RedBall ball, int index)
    {
        // Only remainders 1 and 2 get SetTime; remainder 3 matches no case and is left unchanged.
        switch (index % 4)
        {
            case 0:
                mGlobalX += 2.24f;
                break;
            case 1:
            case 2:
                ball.SetTime(2000, 1000);
                break;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_35(RedBall ball, int index)
    {
        float y = 0f;
        switch (index % 4)
        {
            case 0:
                mGlobalX += 3.2f;
                break;
            case 2:
            case 3:
                y = 0.16f;
                ball.SetMoveX(2.24f, 1.12f);
                break;
        }

        // Runs after the switch, so remainder 2 keeps 0.16 and remainder 3 ends at 0.4.
        if (index % 4 == 3)
            y = 0.4f;

        return new Vector2(x: 0.88f * index + mGlobalX, y: y);
    }

    public Vector2 Level_36(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0) mGlobalX += 1.28f;
        // The first and last ball of each four get SetAlpha.
        if (rem == 0 || rem == 3)
            ball.SetAlpha(1.5f, 2000f, 500f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //猜Y
    public Vector2 Level_37(RedBall ball, int index)
    {
        int rem = index % 4;
        float y = 1.6f;
        if (rem == 0) mGlobalX += 4f;
        // Balls 0 and 1 of each four differ from balls 2 and 3 only in the fourth SetCircle
        // argument, 0 versus 180.
        if (rem <= 1)
        {
            ball.SetCircle(y, 135f, 0, 0, 180f);
        }
        else
        {
            ball.SetCircle(y, 135f, 0, 180, 180f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: y);
    }

    public Vector2 Level_38(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 4.8f;
        }

        // The first SetCircle argument grows 1.92, 3.84, 5.76, 7.68 across the group, and all four
        // share x = offset.
        ball.SetCircle(1.92f * (rem + 1), 45f, 90f, 90, 180f);
        return new Vector2(x: mGlobalX, y: 0f);
    }

    public Vector2 Level_39(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 2.4f;
        }

        ball.SetMoveX(3.2f, 1.2f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    public Vector2 Level_40(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 2.4f;
        }

        // Alternate balls (remainders 0 and 2) get the 9.6 jump speed.
        if (rem == 0 || rem == 2)
            ball.SetJumpSpeed(9.6f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    //左右跳
    public Vector2 Level_41(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 1.12f;
        }

        // 45 * index keeps growing across groups instead of restarting, e.g. index 5 gives 225.
        ball.SetCircle(1.6f, 90f, 45f * index, 0, 0);
        ball.SetMoveX(0f, 0.01f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    //远处看
    public Vector2 Level_42(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 1.28f;
        }

        // Every ball gets the same SetTime and SetAlpha values.
        ball.SetTime(1000, 1000);
        ball.SetAlpha(1f, 1000f, 500f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    public Vector2 Level_43(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 1.28f;
        }

        ball.SetJumpSpeed(6.72f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_44(RedBall ball, int index)
    {
        int rem = index % 4;
        float y = 0f;
        if (rem == 0)
        {
            mGlobalX += 0.8f;
        }

        // The first and last balls of each four sit at y -1.
        if (rem == 0 || rem == 3)
        {
            y = -1f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: y);
    }

    //回转
    public Vector2 Level_45(RedBall ball, int index)
    {
        int rem = index % 4;
        float x = 0.88f * index;
        float y = 0f;
        if (rem == 0)
        {
            mGlobalX += 3.2f;
        }

        if (rem == 0 || rem == 3)
        {
            // a is 90 at remainder 0 and 270 at remainder 3.
            float a = 90f + 60f * rem;
            ball.SetCircle(1.32f, 180f, a, 90f, 180f);
            // index / 4 is integer division, so x is 0.88 times the group's first index plus 1.32,
            // shared by remainders 0 and 3: index 7 gives 0.88 * 4 + 1.32 = 4.84.
            x = 0.88f * Mathf.Floor(index / 4) * 4f + 1.32f;
        }
        else
        {
            // The middle two balls use a fixed circle and sit at the regular x with height 1.6.
            ball.SetCircle(1.6f, 180f, 0, 0, 0);
            ball.SetMoveX(0f, 0.01f);
            y = 1.6f;
        }

        return new Vector2(x: x + mGlobalX, y: y);
    }

    //哈哈，一个小的，一个大的同时运动，也看不到一个。
    public Vector2 Level_46(RedBall ball, int index)
    {
        int rem = index % 4;
        // r shrinks 3.2, 2.4, 1.6, 0.8 across the four and serves as both the SetCircle first
        // argument and the height.
        float r = 0.8f * (4 - rem);
        if (rem == 0)
        {
            mGlobalX += 1.76f;
        }

        ball.SetMoveX(1.6f, 0.8f);
        ball.SetCircle(r, 180f, 0, 0, 0);
        return new Vector2(x: 0.88f * index + mGlobalX, y: r);
    }

    //与前面近似。
    public Vector2 Level_47(RedBall ball, int index)
    {
        int rem = index % 4;
        if (rem == 0)
        {
            mGlobalX += 1.76f;
        }

        ball.SetJumpSpeed(11.2f);

        // Remainders 2 and 3 move; remainders 0 and 1 get SetAlpha instead.
        if (rem >= 2)
        {
            ball.SetMoveX(1.76f, 1.76f);
        }
        else
        {
            ball.SetAlpha(2f, 1500, 500);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //旋转的蓝色泡
    public Vector2 Level_48(RedBall ball, int index)
    {
        int rem = index % 4;
        // n alternates between 0 and 1 per group of four and adds 180 to the angle: index 5 gives
        // remainder 1, n 1, angle 250.
        int n = Mathf.FloorToInt(index / 4) % 2;
        float[] angles = { 0, 70f, 110f, 180 };
        float r = 1f + 0.6f;
        // The offset grows only every 20 indices, i.e. at every fifth group, not at every group of
        // four.
        if (index % 20 == 0)
            mGlobalX += 1.28f;

        ball.SetMoveX(0f, 0.01f);
        ball.SetCircle(r, -360f, angles[rem] + 180 * n, 0f, 0f);
        ball.SetTime(500, 180);

        return new Vector2(x: 0.88f * index + mGlobalX, y: r);
    }

    //走着过
    public Vector2 Level_49(RedBall ball, int index)
    {
        int rem = index % 4;
        int n = Mathf.FloorToInt(index / 4);
        float moveBack = 0f;
        if (rem == 0)
        {
            mGlobalX += 5.8f * 0.4f;
        }

        // The first group uses a fixed angle of 180 and is shifted left by 0.88; later groups get
        // SetAlpha and an angle of 65 times the group number.
        if (index >= 4)
        {
            ball.SetAlpha(1f, 2000, 500);
            ball.SetCircle(1f + 0.6f, -65f, 65 * n, 0f, 0f);
        }
        else
        {
            ball.SetCircle(1f + 0.6f, -65f, 180f, 0f, 0f);
            moveBack = 2.2f * 0.4f;
        }

        return new Vector2(x: 0.88f * index + mGlobalX - moveBack, y: 1.6f);
    }

    //节奏
    public Vector2 Level_50(RedBall ball, int index)
    {
        // Groups of five from here on; the offset grows at indices 0, 5, 10, ….
        int rem = index % 5;
        if (rem == 0)
            mGlobalX += 3.0f * 0.8f;

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_51(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 3f * 0.8f;
            ball.SetJumpSpeed(9.6f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_52(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 2.24f;
        }

        // The first two balls of each five get SetTime.
        if (rem <= 1)
            ball.SetTime(1000, 1000);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_53(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 2.24f;
        }

        // Remainders 0, 2 and 4 get the 11.2 jump speed.
        if (rem == 0 || rem == 2 || rem == 4)
            ball.SetJumpSpeed(11.2f);

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_54(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 3f * 0.8f;
        }

        // The last two balls of each five move.
        if (rem >= 3)
        {
            ball.SetMoveX(2.3f, 1.2f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_55(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 2.6f * 0.8f;
        }

        // Every ball except the middle one gets SetAlpha.
        if (rem != 2)
        {
            ball.SetAlpha(2f, 1500, 500);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //宽
    public Vector2 Level_56(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 2.4f * 0.8f;
        }

        // All balls share the same circle values and height 2.4.
        ball.SetCircle(2.24f, -90f, 0, 0, 0);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 2.4f);
    }

    //远近
    public Vector2 Level_57(RedBall ball, int index)
    {
        int rem = index % 5;
        float r = 2.4f;
        // r runs 2.4, 2, 1.6, 2, 2.4 across the five, with remainder 4 keeping the initial 2.4.
        switch (rem)
        {
            case 0:
                mGlobalX += 2.2f * 0.8f;
                break;
            case 2:
                r = 1.6f;
                break;
            case 1:
            case 3:
                r = 2f;
                break;
        }

        ball.SetCircle(r, 180f, 0, 0, 0);
        ball.SetMoveX(1.6f, 0.5f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: r);
    }

    public Vector2 Level_58(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 1.6f;
        }

        // The middle three balls get a higher jump speed, a gravity override and SetTime.
        if (rem == 1 || rem == 2 || rem == 3)
        {
            ball.SetJumpSpeed(16);
            ball.SetGravity(-24f);
            ball.SetTime(1000, 1000);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    //看一会左边，一会右边
    public Vector2 Level_59(RedBall ball, int index)
    {
        int rem = index % 5;
        float r = 2.4f * 0.8f;
        // The angles come out as 0, 90, -, 180, 270 for remainders 0 to 4, because remainders 3
        // and 4 subtract one step.
        float angle = 90f * rem;
        if (rem == 0)
        {
            mGlobalX += 4.8f;
        }

        if (rem == 2)
        {
            ball.SetMoveX(0f, 0.01f);
            // Remainder 2 gets near-zero SetCircle values instead of an angle.
            ball.SetCircle(0.01f, 0.00001f, 0f, 0f, 0f);
        }
        else
        {
            if (rem > 2) angle = 90f * (rem - 1);
            ball.SetCircle(r, -90f, angle, 0f, 0f);
        }

        // All five share x = offset and height r = 1.92.
        return new Vector2(x: mGlobalX, r);
    }

    public Vector2 Level_60(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 2 * 0.4f;
        }

        // The angle steps 0, 36, 72, 108, 144 across each five.
        ball.SetCircle(1.6f, -180f, 36f * rem, 0, 0);
        ball.SetMoveX(0f, 0.01f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    //忽远忽近
    public Vector2 Level_61(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 3f * 0.8f;
        }

        // The last three balls of each five both move and get SetAlpha.
        if (rem >= 2)
        {
            ball.SetMoveX(3f * 0.8f, 1.2f);
            ball.SetAlpha(1f, 1000, 250);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_62(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 1.6f;
        }

        // The first three balls of each five get the 5.92 jump speed.
        if (rem <= 2)
        {
            ball.SetJumpSpeed(5.92f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_63(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 1.44f;
        }

        // 22.5 * index continues across groups rather than restarting.
        ball.SetCircle(1.6f, 90f, 22.5f * index, 0, 0);
        ball.SetMoveX(0f, 0.01f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    //变幻莫测
    public Vector2 Level_64(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 3.2f;
        }

        // The move scales with the remainder, so the first ball gets zero and the last gets 1.92
        // and 0.96.
        ball.SetMoveX(0.48f * rem, 0.24f * rem);
        ball.SetJumpSpeed(8.8f);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 0f);
    }

    public Vector2 Level_65(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 4.88f;
        }

        // The angles 0, 72, 144, 216, 288 are spread around one shared x at height 2.08.
        ball.SetCircle(2.6f * 0.8f, -72, 72 * rem, 0, 0);
        ball.SetTime(1000, 1000);

        return new Vector2(x: mGlobalX, 2.08f);
    }

    public Vector2 Level_66(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 1.6f;
        }

        ball.SetCircle(2.4f, 180f, 0, 0, 0);
        // The first two balls get a short move and the other three a longer one.
        if (rem <= 1)
            ball.SetMoveX(1.4f * 0.8f, 0.7f * 0.8f);
        else
        {
            ball.SetMoveX(3.4f * 0.8f, 1.7f * 0.8f);
        }

        return new Vector2(x: 0.88f * index + mGlobalX, y: 2.4f);
    }

    //去掉背景，很难。
    public Vector2 Level_67(RedBall ball, int index)
    {
        int rem = index % 5;
        // The angle table goes 0, 90, 180 and back to 90 and 0 across the five.
        float[] angles = { 0f, 90f, 180f, 90f, 0f };
        if (rem == 0) mGlobalX += 2 * 2 * 0.4f;

        ball.SetCircle(1.6f, 270f, angles[rem], 0f, 0f);
        ball.SetMoveX(0f, 0.01f);
        ball.SetTime(1000, 1000);
        return new Vector2(x: 0.88f * index + mGlobalX, y: 1.6f);
    }

    public Vector2 Level_68(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            mGlobalX += 4f;
        }

        // 45 * index keeps increasing across groups, while all five share x = offset.
        ball.SetCircle(1.6f, -180f, 45 * index, 0f, 0f);
        return new Vector2(x: mGlobalX, y: 1.6f);
    }

    //刚刚
    public Vector2 Level_69(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0) mGlobalX += 6.4f;
        // The angles are 90 and 120 for the first two balls, then 260, 290 and 320 for the rest.
        if (rem <= 1)
        {
            ball.SetCircle(2.4f, -180f, 90f + 30 * rem, 0, 0f);
        }
        else
        {
            ball.SetCircle(2.4f, -180f, 260 + 30 * (rem - 2), 0f, 0f);
        }

        return new Vector2(x: mGlobalX, 2.4f);
    }

    //随机
    private MethodInfo mLastFunc;

    /// <summary>
    /// At each group's first index this adds 7 to the offset (skipped for round 0) and picks levels
    /// 50 to 69 through Random.Range(0, 20), whose int upper bound is exclusive; the chosen method
    /// is kept in mLastFunc for the next four calls.
    /// </summary>
    public Vector2 Level_70(RedBall ball, int index)
    {
        int rem = index % 5;
        if (rem == 0)
        {
            int rounds = index / 5;
            if (rounds > 0) mGlobalX += 7f;

            //50-69
            int levelIndex = UnityEngine.Random.Range(0, 20) + 50;
            mLastFunc = GetType().GetMethod("Level_" + levelIndex);
        }

        // Passes rem, not index, so the chosen level sees indices 0 to 4 and its own remainder-0
        // step also adds to mGlobalX; index-based x therefore restarts at 0.88 * rem from the
        // offset.
        return (Vector2)mLastFunc.Invoke(this, new object[] { ball, rem });
    }

    public Vector2 Level_71(RedBall ball, int index)
    {
        // Levels 71 to 74 delegate unchanged, so they share Level_70's behaviour and mLastFunc.
        return Level_70(ball, index);
    }

    public Vector2 Level_72(RedBall ball, int index)
    {
        return Level_70(ball, index);
    }

    public Vector2 Level_73(RedBall ball, int index)
    {
        return Level_70(ball, index);
    }

    public Vector2 Level_74(RedBall ball, int index)
    {
        return Level_70(ball, index);
    }
}
