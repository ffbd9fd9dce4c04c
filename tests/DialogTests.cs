/*
 * The pause, quit and skip dialogs, the click sound and the canvas width.
 */
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
    [Fact]
    public void PauseStopsTimeAndItsTogglesHoldInANewRun()
    {
        Start();
        Run("click pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("ads: banner hidden", mLog);
        Run("click sound", "click music");
        Assert.Contains("images: sound sound_off, music music_off", Run("show"));
        Assert.Contains("music: stops", mLog);
        Run("click music");
        Assert.Equal("music: plays", mLog[mLog.Count - 1]);
        mLog.Clear();
        Run("click music", "click resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("ads: banner shown", mLog);

        mLog.Clear();
        Start();
        Assert.DoesNotContain("music: plays", mLog);
        Run("tap", "click pause");
        Assert.Contains("images: sound sound_off, music music_off", Run("show"));
        Run("click menu");
        Assert.Equal("Entry", Engine.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BackOpensTheQuitDialogOnce()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Start();
        Run("tap", "back", "back");
        Assert.Contains("dialogs: quitdialog" + System.Environment.NewLine, Run("show"));
        Assert.Equal(0f, Time.timeScale);
        Run("click stay");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(quit);

        Run("back", "click exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void SkipOffersTheSkipPackOnTheLastLevelOnly()
    {
        Start();
        Run("tap", "click skip");
        string screen = Run("show");
        Assert.Contains("youhave \"YOU HAVE: 0\"", screen);
        Assert.Contains("buttontext \"BUY 3 FOR $0.99\"", screen);
        Run("click cancel");
        Assert.Contains("dialogs: none", Run("show"));
        Assert.Equal(1f, Time.timeScale);

        Start("current_level=0 max_level=1");
        Run("tap");
        Assert.Equal("skip is not interactable", Run("click skip"));
    }

    [Fact]
    public void ClicksSoundOnlyWhileSoundIsOn()
    {
        Start();
        Run("tap", "click pause");
        Assert.Equal("click: plays", mLog[mLog.Count - 1]);
        Run("click sound");
        mLog.Clear();
        Run("click resume", "click pause");
        Assert.DoesNotContain("click: plays", mLog);
    }

    [Fact]
    public void TheCanvasTakesTheScreensShape()
    {
        Screen.width = 1000;
        Screen.height = 500;
        Start();
        Screen.width = 1280;
        Screen.height = 720;
        Assert.Equal(1440f, Find<CanvasResizer>().GetComponent<RectTransform>().sizeDelta.x);
    }
}
