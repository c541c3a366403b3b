/*
 * Drives the game with Play's text commands and checks how bouts end. A one-player win pays
 * rewards and unlocks a level, while a lower win does not. A two-player swipe race has a winner.
 * Opponents past the unlocked level are locked. The computer scores on a wide screen. The tutorial
 * appears only once. Prefs and Screen.width are set after Play.Fresh and before Play.Start, so
 * they are already in place when the game starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoutTests
{
    [Fact]
    public void OnePlayerWinPaysTheRewardsAndUnlocksTheNextLevel()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("click Play1");
        Assert.Equal("Bob", Play.Text("CharacterName"));
        Assert.Equal("10", Play.Text("RewardOutfit"));
        Assert.Equal("5", Play.Text("RewardTraining"));

        Play.Do("click StartButton", "click Go");
        Play.WinOnePlayerBout();

        Assert.Equal("WINNER", Play.Text("RedResult"));
        Assert.Equal("10", Play.Text("WinCoinsOutfit"));
        // Both balances start at 100, so adding the shown rewards gives 100 + 10 = 110 outfit
        // coins and 100 + 5 = 105 training coins.
        Assert.Equal(110, GameManager.PlayerCoinsOutfit);
        Assert.Equal(105, GameManager.PlayerCoinsTrain);
        // Winning the first level raises the unlocked level to 2, which the menu then shows as the
        // Strength2 sprite.
        Assert.Equal(2, PlayerPrefs.GetInt("UnblockStrength"));

        Play.Do("click Menu", "click Play1");
        Assert.Equal("StrengthOn", GameObject.Find("Strength2").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TwoPlayerBoutWonByBlue()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("click Play2", "click Go", "wait 3.1");
        // Five blue swipes are not enough to finish the bout.
        for (int i = 0; i < 5; i++) Play.Do("swipe blue");
        Assert.False(Play.Active("Finished"));

        // After one red swipe, two more blue swipes end it, and the short wait comes before the
        // result texts are read.
        Play.Do("swipe red", "swipe blue", "swipe blue", "wait 0.1");
        Assert.Equal("WINNER", Play.Text("BlueResult"));
        Assert.Equal("LOSER", Play.Text("RedResult"));

        // A single red swipe after Replay reads 1.0, which shows the counts start again from zero.
        Play.Do("click Replay", "wait 3.1", "swipe red");
        Assert.Equal("1.0", Play.Text("RedCount"));
    }

    [Fact]
    public void AWinBelowTheUnlockedLevelUnlocksNothing()
    {
        Play.Fresh();
        PlayerPrefs.SetInt("UnblockStrength", 3);
        PlayerPrefs.SetInt("TutorialDone", 1);
        Play.Start();
        Play.Do("click Play1", "click Strength1", "click StartButton");
        Play.WinOnePlayerBout();

        Assert.Equal("WINNER", Play.Text("RedResult"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnblockStrength"));
    }

    [Fact]
    public void AnOpponentPastTheUnlockedOneIsLockedWithNoStartButton()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("click Play1", "click Next");

        // Next moves to the second opponent while only the first is unlocked, so its head is drawn
        // black and no start button is offered.
        Assert.Equal("Ivan", Play.Text("CharacterName"));
        Assert.False(Play.Active("StartButton"));
        Assert.Equal(Color.black, GameObject.Find("Head").GetComponent<Image>().color);
        Assert.Equal("StrengthLocked", GameObject.Find("Strength1").GetComponent<Image>().sprite.name);
        Assert.Equal(Color.white, GameObject.Find("BackHead").GetComponent<Image>().color);

        Play.Do("click Previous");
        Assert.True(Play.Active("StartButton"));
    }

    [Fact]
    public void OnAWideScreenTheComputerScoresAndAClickStillPushes()
    {
        Play.Fresh();
        Screen.width = 2048;
        PlayerPrefs.SetInt("TutorialDone", 1);
        Play.Start();
        Play.Do("click Play1", "click StartButton", "wait 4.5");
        Assert.NotEqual("0.0", Play.Text("BlueCount"));

        Play.Do("tap 540 300");
        Assert.NotEqual("0.0", Play.Text("RedCount"));
    }

    [Fact]
    public void TheTutorialIsShownOnlyTheFirstTime()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("click Play1", "click StartButton");
        Assert.True(Play.Active("Tutorial"));
        Assert.False(Play.Active("CountPanel"));

        // Escape leaves the tutorial, and the second start skips it and shows the count panel
        // instead.
        Play.Do("key escape", "click Play1", "click StartButton");
        Assert.False(Play.Active("Tutorial"));
        Assert.True(Play.Active("CountPanel"));
    }
}
