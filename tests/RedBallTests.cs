/*
 * The red ball's motion rules that LevelFuncs builds every level from.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RedBallTests : GameTest
{
    private static RedBall NewRedBall()
    {
        // Clears the engine so each test measures one fresh RedBall0, which is reset before any
        // Set call.
        Engine.Reset();
        RedBall redBall = new GameObject("redball").AddComponent<RedBall0>();
        redBall.Reset();
        return redBall;
    }

    /// <summary>
    /// Puts the ball at its base and then records Position after each Engine.FRAME step until the
    /// given seconds are used up. Entry 0 is therefore already one frame in.
    /// </summary>
    private static List<Vector2> Track(RedBall redBall, Vector2 basePosition, float seconds)
    {
        redBall.SetPosition(basePosition);
        List<Vector2> path = new List<Vector2>();
        for (float t = 0; t < seconds; t += Engine.FRAME)
        {
            Engine.Step();
            path.Add(redBall.Position);
        }
        return path;
    }

    [Fact]
    public void ItStandsWhileTheStopPhaseRuns()
    {
        RedBall redBall = NewRedBall();
        redBall.SetTime(2000f, 1000f);
        List<Vector2> path = Track(redBall, new Vector2(1f, 0f), 3f);
        // While the phase set by the first argument runs, the first 118 recorded frames keep y at
        // the base's 0. Later in the three seconds, y rises above 1.9.
        Assert.All(path.GetRange(0, 118), p => Assert.Equal(0f, p.y));
        Assert.Contains(path, p => p.y > 1.9f);
    }

    [Fact]
    public void AJumpComesBackToItsBase()
    {
        RedBall redBall = NewRedBall();
        redBall.SetJumpSpeed(4.8f);
        // Jumping at 4.8 from base y = 1 stays within 1 to 1.721, peaks above 1.7, and by frame 35
        // is back within 0.1 of the base.
        List<Vector2> path = Track(redBall, new Vector2(0f, 1f), 1.2f);
        Assert.All(path, p => Assert.InRange(p.y, 1f, 1.721f));
        Assert.Contains(path, p => p.y > 1.7f);
        Assert.InRange(path[35].y, 1f, 1.1f);
    }

    [Fact]
    public void ACircleTurnsClockwiseAndARangeSwingsWithinIt()
    {
        RedBall wheel = NewRedBall();
        wheel.SetCircle(1f, 90f, 0f, 0f, 0f);
        // Starting at the origin, a quarter second later y is below zero. This is the clockwise
        // check.
        Assert.True(Track(wheel, Vector2.zero, 0.25f)[^1].y < 0f);

        RedBall redBall = NewRedBall();
        redBall.SetCircle(2f, 135f, 0f, 180f, 180f);
        // From a base at y = 2, the swing reaches x below -1.9 and above 1.9 but never rises above
        // the base, apart from a 0.001 tolerance.
        List<Vector2> path = Track(redBall, new Vector2(0f, 2f), 4f);
        Assert.All(path, p => Assert.True(p.y <= 2.001f));
        Assert.Contains(path, p => p.x < -1.9f);
        Assert.Contains(path, p => p.x > 1.9f);
    }

    [Fact]
    public void SetMoveXSwaysLeftWithinItsDistance()
    {
        RedBall redBall = NewRedBall();
        // From x = 5, SetMoveX(1.6, 0.8) keeps x between 3.4 (5 − 1.6) and 5, and reaches within
        // 0.05 of 3.4.
        redBall.SetMoveX(1.6f, 0.8f);
        List<Vector2> path = Track(redBall, new Vector2(5f, 0f), 2f);
        Assert.All(path, p => Assert.InRange(p.x, 3.4f, 5f));
        Assert.Contains(path, p => p.x < 3.45f);
    }
}
