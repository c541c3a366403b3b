/*
 * Drives the shop UI on a fresh profile through Play.Do commands. It checks the shown sprites and
 * texts, the outfit and train coin balances, and GameManager's bought lists and picks. The tests
 * work from a starting balance of 100 outfit coins, which stays unchanged when a purchase is
 * refused. One test sets a stored PlayerPrefsX array directly to check how GameManager pads it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static Image Layer(string name) => GameObject.Find(name).GetComponent<Image>();

    [Fact]
    public void AHairItemBoughtInAColourIsKeptWhenTheShopOpensAgain()
    {
        Play.Fresh();
        Play.Start();
        // Hair item 1 costs 50, so buying it takes the balance from 100 to 50. Its colour choice
        // must survive reopening the shop.
        Play.Do("click Shop", "click HairTab", "click Item(Clone) 1", "click Color(Clone) 1");
        Assert.Equal("HairShort", Layer("PlayerHair").sprite.name);
        Assert.Equal((Color)GameManager.PlayerHairColors[1], Layer("PlayerHair").color);
        Assert.Equal("EXCHANGE ", Play.Text("SelectText"));
        Assert.Equal("50", Play.Text("BuyButtonPrice"));

        Play.Do("click SelectButton");
        Assert.Equal("50", Play.Text("OutfitCoins"));
        Assert.Equal("CHOOSE", Play.Text("SelectText"));

        Play.Do("key escape", "click Shop");
        Assert.Equal("HairShort", Layer("PlayerHair").sprite.name);
        Assert.Equal((Color)GameManager.PlayerHairColors[1], Layer("PlayerHair").color);
        Assert.Equal("50", Play.Text("OutfitCoins"));
    }

    [Fact]
    public void APurchaseIsRefusedWhenShortOfCoins()
    {
        Play.Fresh();
        Play.Start();
        // Hair item 3 costs more than 100, so nothing changes: only item 0 is owned and item 0
        // stays picked.
        Play.Do("click Shop", "click HairTab", "click Item(Clone) 3", "click SelectButton");

        Assert.Equal("100", Play.Text("OutfitCoins"));
        Assert.Equal(new List<bool> { true, false, false, false }, GameManager.PlayerHairBought);
        Assert.Equal(0, GameManager.PlayerPickedHair);
    }

    [Fact]
    public void AnOwnedItemIsChosenAgainForFree()
    {
        Play.Fresh();
        Play.Start();
        Play.Do("click Shop", "click BeardTab", "click Item(Clone) 1", "click SelectButton");
        // Beard item 1 takes the balance from 100 to 40, so it cost 60. Picking it again after
        // switching to item 0 shows CHOOSE and charges nothing.
        Play.Do("click Item(Clone) 0", "click SelectButton", "click Item(Clone) 1");
        Assert.Equal("CHOOSE", Play.Text("SelectText"));

        Play.Do("click SelectButton");
        Assert.Equal(40, GameManager.PlayerCoinsOutfit);
        Assert.Equal(1, GameManager.PlayerPickedBeard);
    }

    [Fact]
    public void TheBoughtListIsPaddedToTheCatalogueWithOnlyItem0Owned()
    {
        Play.Fresh();
        // Two stored entries are padded to the glasses list length of three, and the padded list
        // is written back. Hair, with nothing stored, gets four entries with only item 0 owned.
        PlayerPrefsX.SetBoolArray("_playerGlassesBought", new[] { true, true });

        Assert.Equal(new List<bool> { true, false, false, false }, GameManager.PlayerHairBought);
        Assert.Equal(new List<bool> { true, true, false }, GameManager.PlayerGlassesBought);
        Assert.Equal(new[] { true, true, false }, PlayerPrefsX.GetBoolArray("_playerGlassesBought"));
    }

    [Fact]
    public void ASocialBonusIsPaidOnlyOnce()
    {
        Play.Fresh();
        Play.Start();
        // The second Facebook click pays nothing, leaving 130 train coins. The bonus marker stays
        // hidden after reopening, while Instagram's is still shown.
        Play.Do("click Shop", "click Facebook", "click Facebook");
        Assert.Equal("130", Play.Text("TrainCoins"));
        Assert.False(Play.Active("FacebookBonus"));

        Play.Do("key escape", "click Shop");
        Assert.False(Play.Active("FacebookBonus"));
        Assert.True(Play.Active("InstagramBonus"));
        Assert.Equal("130", Play.Text("TrainCoins"));
    }
}
