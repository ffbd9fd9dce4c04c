/*
 * The entry screen and starting to play.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EntryTests : GameTest
{
    [Fact]
    public void EntryRollsRedBallsAndFrightensTheBall()
    {
        Start();
        Assert.Contains("ads: banner shown", mLog);
        Assert.Contains("music: plays", mLog);

        Animator ball = Find<EntryBall>().mAnimator;
        List<string> clips = new List<string>();
        Dictionary<EntryRedBall, float> lastX = new Dictionary<EntryRedBall, float>();
        bool reused = false;
        for (int frame = 0; frame < 30 * 60 && !(reused && clips.LastIndexOf("Normal") > 0); frame++)
        {
            Engine.Step();
            if (clips.Count == 0 || clips[clips.Count - 1] != ball.currentClip)
            {
                clips.Add(ball.currentClip);
            }
            foreach (GameObject go in Engine.Objects)
            {
                EntryRedBall redBall = go.GetComponent<EntryRedBall>();
                if (redBall != null && redBall.IsActive)
                {
                    float x = go.transform.position.x;
                    Assert.InRange(x, -9.5f, 9f);
                    reused |= lastX.TryGetValue(redBall, out float last) && last < -9f && x > 8f;
                    lastX[redBall] = x;
                }
                else if (redBall != null)
                {
                    lastX[redBall] = -10f;
                }
            }
        }

        Assert.True(reused);
        Assert.Equal(new[] { "Normal", "AfraidStart", "AfraidNormal" }, clips.GetRange(0, 3));
        Assert.Equal("AfraidBack", clips[clips.LastIndexOf("Normal") - 1]);
    }

    [Fact]
    public void TapBelowTheTopStripStartsTheSavedLevel()
    {
        Start();
        Run("tap 700", "click pause", "tap", "click resume", "wait 0.1");
        Assert.Equal("Entry", Engine.SceneName);

        Run("tap");
        Assert.Equal("Level0", Engine.SceneName);
        Assert.Contains("level \"1 / 75\"", Run("show"));

        Start("current_level=7 max_level=9");
        Run("tap");
        Assert.Equal("Level1", Engine.SceneName);
        Assert.Contains("level \"8 / 75\"", Run("show"));
    }
}
