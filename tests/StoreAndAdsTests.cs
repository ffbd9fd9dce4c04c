/*
 * Ads, the two store products, restoring purchases, share and rate, through the stand-ins.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoreAndAdsTests : GameTest
{
    [Fact]
    public void EveryThirdLevelEndShowsAnInterstitialThatPausesTheLoopMusic()
    {
        // The counter starts at 1. One pass raises it to 2, and the next pass shows an
        // interstitial and resets it to 0.
        Start("watch_counter_key=1");
        Assert.Contains("ads: banner shown", mLog);
        Run("tap", "hold 6", "wait 1");
        Assert.Equal("2", Saved("watch_counter_key"));

        Run("click prev", "hold 6");
        Assert.Contains("ads: interstitial shown", mLog);
        // The last log line must be the pause, so the music pauses after the ad is shown. When the
        // ad closes, the resume is likewise the latest line.
        Assert.Equal("music: pauses", mLog[mLog.Count - 1]);
        Run("wait 1");
        Assert.Contains("ads: interstitial closed", mLog);
        Assert.Equal("music: resumes", mLog[mLog.Count - 1]);
        Assert.Equal("0", Saved("watch_counter_key"));
    }

    [Fact]
    public void RemoveAdsIsRefusedUnpaidAndStopsTheAdsOncePaid()
    {
        // Without the paid store the purchase is declined with PaymentDeclined, and the removeads
        // button stays.
        Start();
        Run("tap", "click removeads");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + Purchaser.PRODUCT_REMOVE_ADS + "', PurchaseFailureReason: PaymentDeclined", mLog);
        Assert.Contains(", removeads", Run("show"));

        // After UsePaidStore the purchase succeeds. show_ad is saved as 0, the banner is hidden,
        // and even with the counter set to 2, the next pass shows no interstitial.
        UsePaidStore();
        Run("click removeads");
        Assert.DoesNotContain("removeads", Run("show"));
        Assert.Equal("0", Saved("show_ad"));
        Assert.Equal("ads: banner hidden", mLog[mLog.Count - 1]);
        PlayerPrefs.SetInt("watch_counter_key", 2);
        Run("hold 6");
        Assert.DoesNotContain("ads: interstitial shown", mLog);
    }

    [Fact]
    public void TheSkipPackIsRefusedUnpaidAndASkipUnlocksTheNextLevel()
    {
        Start();
        // Unlock with no skips attempts the skip purchase, which is declined, and the button
        // offers BUY 3.
        Run("tap", "click skip", "click unlock");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + Purchaser.PRODUCT_SKIP + "', PurchaseFailureReason: PaymentDeclined", mLog);
        Assert.Contains("buttontext \"BUY 3 FOR $0.99\"", Run("show"));

        UsePaidStore();
        Run("click unlock");
        string screen = Run("show");
        Assert.Contains("youhave \"YOU HAVE: 3\"", screen);
        Assert.Contains("buttontext \"UNLOCK\"", screen);
        // A paid pack gives 3 skips. Using one moves to level 2, leaves 2 skips and saves
        // max_level 1.
        Run("click unlock", "wait 0.1");
        Assert.Contains("level \"2 / 75\", left \"5\", skips \"2\"", Run("show"));
        Assert.Equal("1", Saved("max_level"));
    }

    [Fact]
    public void RestoringPurchasesIsForIPhoneAndShowsWhatItRestored()
    {
        Start();
        // On the default platform there is no restore button.
        Assert.DoesNotContain("restore", Run("show"));

        Start(null, RuntimePlatform.IPhonePlayer);
        Run("click restore");
        Assert.Contains("restore (off)", Run("show"));
        Assert.Contains("store: restore ran, nothing to restore", mLog);
        Assert.DoesNotContain("restoreok", Run("show"));

        // With the paid store, restoring shows the restored message, which is gone after 5.1
        // seconds.
        Start(null, RuntimePlatform.IPhonePlayer);
        UsePaidStore();
        Run("click restore");
        Assert.Contains("restoreok \"PURCHASES RESTORED\"", Run("show"));
        Run("wait 5.1");
        Assert.DoesNotContain("restoreok", Run("show"));
    }

    [Fact]
    public void ShareSendsTheTextOrTheTextWithAScreenshot()
    {
        Start();
        // On the default platform, share sends plain text with both store links.
        Run("tap", "click share");
        string shared = mLog[mLog.Count - 1];
        Assert.StartsWith("share (text/plain): ", shared);
        Assert.Contains(" iOS: https://", shared);
        Assert.Contains(" Android: https://", shared);

        Start(null, RuntimePlatform.IPhonePlayer);
        mLog.Clear();
        // Two quick clicks on iPhone give exactly one HTML share, and that share names the
        // screenshot file, which must exist.
        Run("tap", "click share", "click share", "wait 0.2");
        string screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        Assert.Single(mLog.FindAll(line => line.StartsWith("share (text/html)") && line.EndsWith("file: " + screenshot)));
        Assert.True(File.Exists(screenshot));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "market://details?id=")]
    [InlineData(RuntimePlatform.IPhonePlayer, "itms-apps://")]
    [InlineData(RuntimePlatform.LinuxPlayer, "http://")]
    public void RateOpensThePlatformsStorePage(RuntimePlatform platform, string scheme)
    {
        // Each platform opens its own store scheme. Linux falls back to an http page.
        Start(null, platform);
        Run("click rate");
        Assert.StartsWith("open url: " + scheme, mLog[mLog.Count - 1]);
    }
}
