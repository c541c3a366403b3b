/*
 * Plays four one-player bouts through the Play driver and checks three things. Exactly one
 * interstitial is reported on standard output. The banner shown in the menu is hidden once a bout
 * starts. The game ends with the start button showing rather than the finished panel.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using Xunit;

public class AdsTests
{
    [Fact]
    public void EveryFourthBoutShowsOneInterstitialAndRestartsTheScene()
    {
        Play.Fresh();
        // Marking the tutorial as done lets StartButton go straight into the bout instead of the
        // tutorial screen.
        UnityEngine.PlayerPrefs.SetInt("TutorialDone", 1);
        Play.Start();
        Play.Do("click Play1");
        Assert.True(BannerView.IsShown);
        Play.Do("click StartButton");
        Assert.False(BannerView.IsShown);

        // Standard output is captured because the interstitial is counted from its printed text.
        // It is restored in finally so that a failing step cannot leave later tests writing into
        // this buffer.
        TextWriter screen = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            for (int bout = 0; bout < 4; bout++)
            {
                if (bout > 0) Play.Do("click Replay", "click StartButton");
                Play.WinOnePlayerBout();
            }
            Play.Do("wait 0.1");
        }
        finally
        {
            Console.SetOut(screen);
        }

        Assert.Single(Regex.Matches(output.ToString(), "interstitial shown"));
        Assert.False(AdsScript.showAds);
        Assert.False(Play.Active("Finished"));
        Assert.True(Play.Active("StartButton"));
    }
}
