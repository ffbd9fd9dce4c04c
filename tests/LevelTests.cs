/*
 * Playing the levels: passing, dying, next and previous, the groups' scenes, the end of the game
 * and each group's extras, then the rules they rest on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Presses or releases the mouse at the screen centre. The press lasts through every later step
    /// until Hold(false), so a test can keep the ball moving while StepUntil polls a state.
    /// </summary>
    private static void Hold(bool held)
    {
        Input.SetMouse(held, new Vector3(Screen.width / 2f, Screen.height / 2f));
    }

    /// <summary>Takes the red balls out of a test's way.</summary>
    private static void ClearTheWay()
    {
        // Deactivates each object that carries a RedBall component and leaves the rest alone, so
        // only passing or the end of the level can stop the run.
        foreach (GameObject go in Engine.Objects)
        {
            go.GetComponent<RedBall>()?.gameObject.SetActive(false);
        }
    }

    [Fact]
    public void PassingALevelUnlocksAndStartsTheNext()
    {
        // Starts with nothing saved. After a two-second hold the screen shows left "4".
        Start();
        Run("tap", "hold 2");
        Assert.Contains("left \"4\"", Run("show"));

        // Four more seconds of holding pass level 1. The saved values are zero-based: index 1 is
        // shown as "2 / 75".
        Run("hold 4", "wait 1");
        string screen = Run("show");
        Assert.Contains("level \"2 / 75\"", screen);
        Assert.Contains("facetext \"L E V E L   2\"", screen);
        Assert.Equal("1", Saved("current_level"));
        Assert.Equal("1", Saved("max_level"));

        // Index 70 is shown as level 71. Passing it shows "72 / 75" and saves 71, while the lock
        // limit stays negative, unlike at the last level.
        Start("current_level=70 max_level=70");
        Run("tap");
        ClearTheWay();
        Ball ball = Find<Ball>();
        Hold(true);
        StepUntil(() => ball.State == Ball.STATE_PASSED, 30f);
        Hold(false);
        Run("wait 1");
        Assert.Contains("level \"72 / 75\"", Run("show"));
        Assert.Equal("71", Saved("current_level"));
        Assert.True(WorldMove.BALL_LOCK_MAX_X < 0f);
    }

    [Fact]
    public void TouchingARedBallFadesTheBallOutAndRestartsTheLevel()
    {
        // Index 2 is level 3, with its red balls left in place, so holding must end in STATE_DIE
        // within ten simulated seconds.
        Start("current_level=2 max_level=2");
        Run("tap");
        Ball ball = Find<Ball>();
        Hold(true);
        StepUntil(() => ball.State == Ball.STATE_DIE, 10f);
        Hold(false);
        Assert.True(ball.transform.position.x > -3f);

        // A quarter second after the hit the ball is partly faded. It then returns to STATE_SHOW
        // at x = -4 on the same level, "3 / 75".
        Run("wait 0.25");
        Assert.InRange(ball.mSpriteRenderers[0].color.a, 0.1f, 0.9f);
        StepUntil(() => ball.State == Ball.STATE_SHOW, 1f);
        Assert.Equal(-4f, ball.transform.position.x);
        Assert.Contains("level \"3 / 75\"", Run("show"));
    }

    [Fact]
    public void NextAndPrevMoveAmongUnlockedLevelsUnlessPlaying()
    {
        // With max_level 1, the second level is the furthest unlocked, so next is refused. On the
        // first level, prev is refused.
        Start("current_level=1 max_level=1");
        Run("tap");
        Assert.Equal("next is not interactable", Run("click next"));
        Run("click prev");
        Assert.Contains("level \"1 / 75\"", Run("show"));
        Assert.Equal("prev is not interactable", Run("click prev"));

        Run("click next");
        Assert.Contains("level \"2 / 75\"", Run("show"));
        // Once a hold has started play, prev leaves the level at "2 / 75".
        Run("wait 1", "hold 0.5", "click prev");
        Assert.Contains("level \"2 / 75\"", Run("show"));
    }

    [Fact]
    public void LevelsOfAnotherGroupLoadTheirScene()
    {
        // Index 4 is the last level of group 0 (see the theory below). Passing it moves to index
        // 5, which loads the scene "Level1", and going back reloads "Level0".
        Start("current_level=4 max_level=4");
        Run("tap", "hold 5", "wait 1");
        Assert.Equal("Level1", Engine.SceneName);
        Assert.Contains("level \"6 / 75\"", Run("show"));

        Run("click prev", "wait 0.1");
        Assert.Equal("Level0", Engine.SceneName);
        Assert.Contains("level \"5 / 75\"", Run("show"));
    }

    [Fact]
    public void PassingTheLastLevelCompletesTheGame()
    {
        // Index 74 is the last level. The ball goes to STATE_END, the lock limit turns positive,
        // the ball reaches STATE_COMPLETED_STOP, and then the completed text appears. Both saved
        // values stay at 74.
        Start("current_level=74 max_level=74");
        Run("tap");
        ClearTheWay();
        Ball ball = Find<Ball>();
        Hold(true);
        StepUntil(() => ball.State == Ball.STATE_END, 30f);
        StepUntil(() => WorldMove.BALL_LOCK_MAX_X > 0, 10f);
        StepUntil(() => ball.State == Ball.STATE_COMPLETED_STOP, 10f);
        StepUntil(() => Run("show").Contains("facetext \"C O M P L E T E D\""), 5f);
        Assert.Equal("74", Saved("current_level"));
        Assert.Equal("74", Saved("max_level"));
    }

    [Fact]
    public void EachGroupsExtrasRun()
    {
        // Index 15 opens group 2, so the ball is a Ball2. Right after the half-second hold its
        // clip is BallRun, and half a second later it is BallStop.
        Start("current_level=15 max_level=15");
        Run("tap", "wait 1", "hold 0.5");
        Animator clips = ((Ball2)Find<Ball>()).mAnimator;
        Assert.Equal("BallRun", clips.currentClip);
        Run("wait 0.5");
        Assert.Equal("BallStop", clips.currentClip);

        // In group 3 the reflection material is half transparent, its texture offset has moved off
        // zero, and a StarFly exists.
        Start("current_level=30 max_level=30");
        Run("tap");
        ClearTheWay();
        Run("hold 1", "wait 8");
        Material reflection = ((Ball3)Find<Ball>()).mReflectionMeshRenderer.material;
        Assert.Equal(0.5f, reflection.color.a);
        Assert.NotEqual(0f, reflection.mainTextureOffset.x);
        Assert.NotNull(Find<StarFly>());

        Start("current_level=50 max_level=50");
        Run("tap", "wait 5");
        // In group 4 the shine's z angle must equal LookAt toward the level's target, wrapped into
        // 0–360 and compared to three decimal places.
        Assert.True(((Level4)Find<Levels>()).mGroundLight.activeSelf);
        Transform shine = Find<RedBall4>().mLookAtPoint.transform;
        Assert.Equal(Mathf.Repeat(LookAtToPoint.LookAt(shine.position, ((Level4)Find<Levels>()).mRedBallShineLookAtTransform.position), 360f), shine.eulerAngles.z, 3);
        ClearTheWay();
        // Holding until the move sound's time reaches 2.5 s and then one more step puts it back
        // between 2 and 2.1 s.
        AudioSource move = Find<Ball>().mMoveAudio;
        Hold(true);
        StepUntil(() => move.time >= 2.5f, 5f);
        Engine.Step();
        Assert.InRange(move.time, 2f, 2.1f);
        Hold(false);

        Start("current_level=70 max_level=70");
        Run("tap");
        ClearTheWay();
        Run("wait 1", "hold 0.1", "wait 1");
        Ball5 ball = (Ball5)Find<Ball>();
        RedBall5 redBall = Find<RedBall5>();
        // The red ball is reset, given a zero circle and placed 1.5 units to the right. Nearby
        // without touching, it turns on the Afraid clip and the life light while the ball keeps
        // playing.
        redBall.Reset();
        redBall.SetCircle(0f, 0f, 0f, 0f, 0f);
        redBall.SetPosition(ball.transform.position + new Vector3(1.5f, 0f));
        Run("wait 1");
        Assert.Equal("BallAfraid", ball.mAnimator.currentClip);
        Assert.True(redBall.mLifeLight.activeSelf);
        Assert.Equal(Ball.STATE_PLAY, ball.State);
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(5, 1)]
    [InlineData(14, 1)]
    [InlineData(15, 2)]
    [InlineData(29, 2)]
    [InlineData(30, 3)]
    [InlineData(49, 3)]
    [InlineData(50, 4)]
    [InlineData(69, 4)]
    [InlineData(70, 5)]
    [InlineData(74, 5)]
    public void LevelGroupsChangeAtTheirFirstLevels(int level, int group)
    {
        // Each pair pins a boundary from both sides. For example, 14 maps to group 1 and 15 to
        // group 2, so the first indices of groups 1 to 5 are 5, 15, 30, 50 and 70.
        Assert.Equal(group, Levels.GetLevelGroup(level));
    }

    [Fact]
    public void AHitCountsOnlyWhilePlaying()
    {
        Start();
        Run("tap");
        Ball ball = Find<Ball>();
        RedBall redBall = Find<RedBall>();
        // A zero circle keeps the red ball where SetPosition puts it. Touching the ball before
        // play leaves it in STATE_SHOW.
        redBall.SetCircle(0f, 0f, 0f, 0f, 0f);
        redBall.SetPosition(ball.transform.position);
        Run("wait 1");
        Assert.Equal(Ball.STATE_SHOW, ball.State);

        // After a hold has started play, the red ball is moved away and then back onto the ball,
        // and this contact ends in STATE_DIE.
        Run("hold 0.1");
        redBall.SetPosition(new Vector2(20f, 0f));
        Run("wait 0.1");
        redBall.SetPosition(ball.transform.position);
        Run("wait 0.1");
        Assert.Equal(Ball.STATE_DIE, ball.State);
    }
}
