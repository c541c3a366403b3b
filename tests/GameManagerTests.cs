/*
 * Checks that GameManager's coin balances and training level are saved to PlayerPrefs. Values are
 * read back after PlayerPrefs.Unload, so they must come from storage rather than memory.
 */
using UnityEngine;
using Xunit;

public class GameManagerTests
{
    [Fact]
    public void TrainingLevelBoughtWithTrainingCoinsIsKept()
    {
        Play.Fresh();
        GameManager.GetAllPlayerPrefs();
        int price = GameManager.PlayerStrenghtPrice;
        // The first training level costs 25, which a new player's 100 training coins can pay.
        Assert.Equal(25, price);
        Assert.True(GameManager.CanBuyTrain(price));

        GameManager.SetPlayerCoinsTrain(-price);
        GameManager.SetPlayerStrenght(1);
        PlayerPrefs.Unload();
        GameManager.GetAllPlayerPrefs();

        // Paying 25 of 100 leaves 75. Buying one level raises strength from 1 to 2 and doubles the
        // next price from 25 to 50.
        Assert.Equal(75, GameManager.PlayerCoinsTrain);
        Assert.Equal(2, GameManager.PlayerStrenght);
        Assert.Equal(50, GameManager.PlayerStrenghtPrice);
        // With 75 training coins left, a price of 76 is one too many.
        Assert.False(GameManager.CanBuyTrain(76));
    }

    [Fact]
    public void CoinsStartAt100AndASavedBalanceIsReadBackFromTheFile()
    {
        Play.Fresh();
        GameManager.GetAllPlayerPrefs();
        Assert.Equal(100, GameManager.PlayerCoinsOutfit);
        Assert.Equal(100, GameManager.PlayerCoinsTrain);

        GameManager.SetPlayerCoinsOutfit(-40);
        PlayerPrefs.Unload();
        GameManager.GetAllPlayerPrefs();

        // Spending 40 of the starting 100 outfit coins leaves 60 after the reload.
        Assert.Equal(60, GameManager.PlayerCoinsOutfit);
    }
}
