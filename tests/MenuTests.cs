/*
 * Covers the start menu. The splash leads to the Start scene, the music button switches between
 * silence and full volume and changes its sprite, and Play1 opens the one-player scene. Escape
 * shows the rate panel until the game is rated and quits after that. Returning to the menu keeps
 * just one AdsScript and one MusicScript.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashGoesToTheMenuWhereMusicTogglesAndPlayOpensABout()
    {
        Play.Fresh();
        Play.Start();
        Assert.Equal("Start", Play.Scene);
        Assert.Equal("MusicOn", Program.Buttons("Music")[0].GetComponent<Image>().sprite.name);

        Play.Do("click Music");
        // The music toggle switches the volume between 0 and musicMaxVolume.
        Assert.Equal(0, MusicScript.musicVolume);
        Assert.Equal("MusicOff", Program.Buttons("Music")[0].GetComponent<Image>().sprite.name);
        Play.Do("click Music");
        Assert.Equal(MusicScript.musicMaxVolume, MusicScript.musicVolume);

        Play.Do("click Play1");
        Assert.Equal("1Player", Play.Scene);
    }

    [Fact]
    public void BackKeyShowsTheRatePanelUntilRatedThenQuits()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("key escape");
        Assert.True(Play.Active("RatePanel"));
        Assert.False(EngineHost.QuitRequested);

        // Rating opens a store address containing details?id= and stores IsRated as 1, so the next
        // escape quits instead of showing the panel again.
        Play.Do("click Rate");
        Assert.Contains("details?id=", EngineHost.LastUrl);
        Assert.Equal(1, PlayerPrefs.GetInt("IsRated"));
        Play.Do("key escape");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ReloadingTheMenuKeepsOneAdsScriptAndOneMusicScript()
    {
        Play.Fresh();
        Play.Start();
        // Escape from the two-player scene loads the menu again, which must not add a second
        // AdsScript or MusicScript object.
        Play.Do("click Play2", "key escape");

        Assert.Equal("Start", Play.Scene);
        Assert.Single(EngineHost.All(), g => g.GetComponent<AdsScript>() != null);
        Assert.Single(EngineHost.All(), g => g.GetComponent<MusicScript>() != null);
    }
}
