/*
 * Holds all player progress as static state backed by Unity PlayerPrefs: two coin balances,
 * indices of the picked character parts and their colours, three training levels, per-item
 * ownership flags and two click flags. Each scalar has a private field, a public property whose
 * setter writes the field and saves it to PlayerPrefs at once, and a loader that fills the field
 * from PlayerPrefs or a default. GetAllPlayerPrefs runs every scalar loader and has to run before
 * those properties are read; ownership lists and click flags load lazily on first access instead.
 * Shop catalogs load once from Resources and are handed out as new list copies, and the picked
 * indices select entries from those catalogs and from fixed colour palettes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Every member is static, so the state is shared by all scenes and instances no matter which
/// GameObject carries this component.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Cached result of the first Resources load. It is public, so other code can replace it, and
    /// setting it to null makes the next CharacterSkinColors read load again.
    /// </summary>
    public static ShopItem[] _characterSkinColors;
    /// <summary>
    /// Loads every ShopItem under Resources/ShopItem/Colors on the first read and returns a new
    /// List built from the cached array on each read. Adding or removing entries in the returned
    /// list leaves the cache unchanged.
    /// </summary>
    public static List<ShopItem> CharacterSkinColors
    {
        get
        {
            if (_characterSkinColors == null)
            {
                _characterSkinColors = Resources.LoadAll<ShopItem>("ShopItem/Colors");
            }

            return _characterSkinColors.ToList();
        }
    }
    
    public static ShopItem[] _characterHair;
    /// <summary>
    /// Uses the same lazy pattern over ShopItem/Hair. Each read allocates a new List, so code that
    /// reads the property once per loop step allocates once per step.
    /// </summary>
    public static List<ShopItem> CharacterHair
    {
        get
        {
            if (_characterHair == null)
            {
                _characterHair = Resources.LoadAll<ShopItem>("ShopItem/Hair");
            }

            return _characterHair.ToList();
        }
    }
    
    public static ShopItem[] _characterBeard;
    /// <summary>
    /// Beard catalog from ShopItem/Beard, loaded once and copied on each read.
    /// </summary>
    public static List<ShopItem> CharacterBeard
    {
        get
        {
            if (_characterBeard == null)
            {
                _characterBeard = Resources.LoadAll<ShopItem>("ShopItem/Beard");
            }

            return _characterBeard.ToList();
        }
    }
    
    public static ShopItem[] _characterShirt;
    public static List<ShopItem> CharacterShirt
    {
        get
        {
            if (_characterShirt == null)
            {
                // The shirt catalog comes from the ShopItem/Bottom folder, so the shirt ownership
                // flags and the picked shirt index follow the items in that folder.
                _characterShirt = Resources.LoadAll<ShopItem>("ShopItem/Bottom");
            }

            return _characterShirt.ToList();
        }
    }
    
    public static ShopItem[] _characterGlasses;
    /// <summary>
    /// Glasses catalog from ShopItem/Glasses, loaded once and copied on each read.
    /// </summary>
    public static List<ShopItem> CharacterGlasses
    {
        get
        {
            if (_characterGlasses == null)
            {
                _characterGlasses = Resources.LoadAll<ShopItem>("ShopItem/Glasses");
            }

            return _characterGlasses.ToList();
        }
    }
    
    
    /// <summary>
    /// Compares an integer view code against kCurrentItemPickingView values and returns the
    /// matching catalog. Skin colours have no case here, and any value not listed gets a new empty
    /// list, so callers never receive null.
    /// </summary>
    public static List<ShopItem> GetShopItemByView(int view)
    {
        switch (view)
        {
            case (int) kCurrentItemPickingView.Hair:
                return CharacterHair;
            
            case (int) kCurrentItemPickingView.Beard:
                return CharacterBeard;
            
            case (int) kCurrentItemPickingView.Glasses:
                return CharacterGlasses;
            
            case (int) kCurrentItemPickingView.Shirt:
                return CharacterShirt;
            
            default:
                return new List<ShopItem>();
        }
    }

    /// <summary>
    /// Loads every saved scalar into its backing field without writing it back. Run this once
    /// before reading coins, picks or stats; otherwise those fields read 0 instead of their
    /// defaults of 100 coins and level 1. Ownership lists and click flags are not loaded here.
    /// </summary>
    public static void GetAllPlayerPrefs()
    {
        GetPrefsPlayerCoinsOutfit();
        GetPrefsPlayerCoinsTrain();
        GetPrefsPlayerPickedColor();
        GetPrefsPlayerPickedBeard();
        GetPrefsPlayerPickedBeardColor();
        GetPrefsPlayerPickedGlasses();
        GetPrefsPlayerPickedGlassesColor();
        GetPrefsPlayerPickedHair();
        GetPrefsPlayerPickedHairColor();
        GetPrefsPlayerPickedShirt();
        GetPrefsPlayerPickedShirtColor();
        GetPrefsPlayerStrenght();
        GetPrefsPlayerTechnique();
        GetPrefsPlayerEndurance();
    }
    
    #region OUTFIT COINS
    /// <summary>
    /// Outfit coin balance. It stays in sync with PlayerPrefs only through the property setter.
    /// </summary>
    private static int _playerCoinsOutfit;

    public static int PlayerCoinsOutfit
    {
        get { return _playerCoinsOutfit; }
        // Every assignment, including the += in SetPlayerCoinsOutfit, writes and saves PlayerPrefs
        // immediately.
        set
        {
            _playerCoinsOutfit = value;
            SetPrefsPlayerCoinsOutfit();
        }
    }

    public static void SetPrefsPlayerCoinsOutfit()
    {
        PlayerPrefs.SetInt("PlayerCoinsOutfit", _playerCoinsOutfit);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerCoinsOutfit()
    {
        if (PlayerPrefs.HasKey("PlayerCoinsOutfit"))
        {
            _playerCoinsOutfit = PlayerPrefs.GetInt("PlayerCoinsOutfit");
        }
        else
        {
            // On a first run with no saved key the balance starts at 100. That default is not
            // written to PlayerPrefs until the next assignment.
            _playerCoinsOutfit = 100;
        }
    }

    /// <summary>
    /// The price is affordable when the balance is at least the price: with 100 coins a price of
    /// 100 returns true and 101 returns false. No coins are deducted here.
    /// </summary>
    public static bool CanBuyOutfit(int price)
    {
        if (PlayerCoinsOutfit >= price)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds value to the balance, so spending needs a negative value. For example, 100 plus -30
    /// leaves 70, which is saved at once.
    /// </summary>
    public static void SetPlayerCoinsOutfit(int value)
    {
        PlayerCoinsOutfit += value;
    }
    #endregion
    
    #region TRAIN COINS
    /// <summary>
    /// Training coin balance, kept apart from outfit coins under its own key.
    /// </summary>
    private static int _playerCoinsTrain;
    
    public static int PlayerCoinsTrain
    {
        get { return _playerCoinsTrain; }
        set
        {
            _playerCoinsTrain = value;
            SetPrefsPlayerCoinsTrain();
        }
    }
    
    public static void SetPrefsPlayerCoinsTrain()
    {
        PlayerPrefs.SetInt("PlayerCoinsTrain", _playerCoinsTrain);
        PlayerPrefs.Save();
    }
    
    public static void GetPrefsPlayerCoinsTrain()
    {
        if (PlayerPrefs.HasKey("PlayerCoinsTrain"))
        {
            _playerCoinsTrain = PlayerPrefs.GetInt("PlayerCoinsTrain");
        }
        else
        {
            // Defaults to 100 when nothing is saved, the same as outfit coins.
            _playerCoinsTrain = 100;
        }
    }
    
    /// <summary>
    /// Uses the same at-least comparison as CanBuyOutfit, against the training balance.
    /// </summary>
    public static bool CanBuyTrain(int price)
    {
        if (PlayerCoinsTrain >= price)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Adds value (negative to spend) and saves through the property setter.
    /// </summary>
    public static void SetPlayerCoinsTrain(int value)
    {
        PlayerCoinsTrain += value;
    }
    #endregion
    
    #region COLOR
    /// <summary>
    /// Index into PlayerColors for the skin colour, valid from 0 to 5.
    /// </summary>
    private static int _playerPickedColor;
    
    public static int PlayerPickedColor
    {
        get { return _playerPickedColor; }
        set
        {
            _playerPickedColor = value;
            SetPrefsPlayerPickedColor();
        }
    }

    public static void SetPrefsPlayerPickedColor()
    {
        PlayerPrefs.SetInt("PlayerPickedColor", _playerPickedColor);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedColor()
    {
        if (PlayerPrefs.HasKey("PlayerPickedColor"))
        {
            _playerPickedColor = PlayerPrefs.GetInt("PlayerPickedColor");
        }
        else
        {
            // With no saved key the pick falls back to index 0, the first palette entry.
            _playerPickedColor = 0;
        }
    }

    /// <summary>
    /// This overload assigns through the property, so it saves immediately. The parameterless
    /// overload only writes the current field.
    /// </summary>
    public static void SetPrefsPlayerPickedColor(int value)
    {
        PlayerPickedColor = value;
    }
    #endregion
    
    #region HAIR
    /// <summary>
    /// Index into CharacterHair. It must stay below the catalog count, or PlayerPickedHairShopItem
    /// throws.
    /// </summary>
    private static int _playerPickedHair;
    
    public static int PlayerPickedHair
    {
        get { return _playerPickedHair; }
        set
        {
            _playerPickedHair = value;
            SetPrefsPlayerPickedHair();
        }
    }

    public static void SetPrefsPlayerPickedHair()
    {
        PlayerPrefs.SetInt("PlayerPickedHair", _playerPickedHair);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedHair()
    {
        if (PlayerPrefs.HasKey("PlayerPickedHair"))
        {
            _playerPickedHair = PlayerPrefs.GetInt("PlayerPickedHair");
        }
        else
        {
            // Index 0 is the default, so the hair catalog needs at least one item.
            _playerPickedHair = 0;
        }
    }
    
    /// <summary>
    /// Assigning through PlayerPickedHair saves the new index at once.
    /// </summary>
    public static void SetPrefsPlayerPickedHair(int value)
    {
        PlayerPickedHair = value;
    }
    #endregion

    #region  Beard
    /// <summary>
    /// Index into CharacterBeard, under the same range rule as the hair index.
    /// </summary>
    private static int _playerPickedBeard;
    
    public static int PlayerPickedBeard
    {
        get { return _playerPickedBeard; }
        set
        {
            _playerPickedBeard = value;
            SetPrefsPlayerPickedBeard();
        }
    }

    public static void SetPrefsPlayerPickedBeard()
    {
        PlayerPrefs.SetInt("PlayerPickedBeard", _playerPickedBeard);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedBeard()
    {
        if (PlayerPrefs.HasKey("PlayerPickedBeard"))
        {
            _playerPickedBeard = PlayerPrefs.GetInt("PlayerPickedBeard");
        }
        else
        {
            _playerPickedBeard = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedBeard(int value)
    {
        PlayerPickedBeard = value;
    }
    #endregion
    
    #region  Glasses
    /// <summary>
    /// Index into CharacterGlasses, under the same range rule as the hair index.
    /// </summary>
    private static int _playerPickedGlasses;
    
    public static int PlayerPickedGlasses
    {
        get { return _playerPickedGlasses; }
        set
        {
            _playerPickedGlasses = value;
            SetPrefsPlayerPickedGlasses();
        }
    }

    public static void SetPrefsPlayerPickedGlasses()
    {
        PlayerPrefs.SetInt("PlayerPickedGlasses", _playerPickedGlasses);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedGlasses()
    {
        if (PlayerPrefs.HasKey("PlayerPickedGlasses"))
        {
            _playerPickedGlasses = PlayerPrefs.GetInt("PlayerPickedGlasses");
        }
        else
        {
            _playerPickedGlasses = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedGlasses(int value)
    {
        PlayerPickedGlasses = value;
    }
    #endregion
    
    #region Shirt
    /// <summary>
    /// Index into CharacterShirt, which holds the ShopItem/Bottom items.
    /// </summary>
    private static int _playerPickedShirt;
    
    public static int PlayerPickedShirt
    {
        get { return _playerPickedShirt; }
        set
        {
            _playerPickedShirt = value;
            SetPrefsPlayerPickedShirt();
        }
    }

    public static void SetPrefsPlayerPickedShirt()
    {
        PlayerPrefs.SetInt("PlayerPickedShirt", _playerPickedShirt);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedShirt()
    {
        if (PlayerPrefs.HasKey("PlayerPickedShirt"))
        {
            _playerPickedShirt = PlayerPrefs.GetInt("PlayerPickedShirt");
        }
        else
        {
            _playerPickedShirt = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedShirt(int value)
    {
        PlayerPickedShirt = value;
    }
    #endregion

    #region HAIR COLOR
    /// <summary>
    /// Index into PlayerHairColors, valid from 0 to 4 because that palette has five entries.
    /// </summary>
    private static int _playerPickedHairColor;
    
    public static int PlayerPickedHairColor
    {
        get { return _playerPickedHairColor; }
        set
        {
            _playerPickedHairColor = value;
            SetPrefsPlayerPickedHairColor();
        }
    }

    public static void SetPrefsPlayerPickedHairColor()
    {
        PlayerPrefs.SetInt("PlayerPickedHairColor", _playerPickedHairColor);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedHairColor()
    {
        if (PlayerPrefs.HasKey("PlayerPickedHairColor"))
        {
            _playerPickedHairColor = PlayerPrefs.GetInt("PlayerPickedHairColor");
        }
        else
        {
            _playerPickedHairColor = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedHairColor(int value)
    {
        PlayerPickedHairColor = value;
    }
    #endregion
    
    #region BEARD COLOR
    /// <summary>
    /// Index into PlayerBeardColors, also valid from 0 to 4.
    /// </summary>
    private static int _playerPickedBeardColor;
    
    public static int PlayerPickedBeardColor
    {
        get { return _playerPickedBeardColor; }
        set
        {
            _playerPickedBeardColor = value;
            SetPrefsPlayerPickedBeardColor();
        }
    }

    public static void SetPrefsPlayerPickedBeardColor()
    {
        PlayerPrefs.SetInt("PlayerPickedBeardColor", _playerPickedBeardColor);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedBeardColor()
    {
        if (PlayerPrefs.HasKey("PlayerPickedBeardColor"))
        {
            _playerPickedBeardColor = PlayerPrefs.GetInt("PlayerPickedBeardColor");
        }
        else
        {
            _playerPickedBeardColor = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedBeardColor(int value)
    {
        PlayerPickedBeardColor = value;
    }
    #endregion
    
    #region GLASSES COLOR
    /// <summary>
    /// Index into PlayerGlassColors, valid from 0 to 2 because that palette has three entries.
    /// </summary>
    private static int _playerPickedGlassesColor;
    
    public static int PlayerPickedGlassesColor
    {
        get { return _playerPickedGlassesColor; }
        set
        {
            _playerPickedGlassesColor = value;
            SetPrefsPlayerPickedGlassesColor();
        }
    }

    public static void SetPrefsPlayerPickedGlassesColor()
    {
        PlayerPrefs.SetInt("PlayerPickedGlassesColor", _playerPickedGlassesColor);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedGlassesColor()
    {
        if (PlayerPrefs.HasKey("PlayerPickedGlassesColor"))
        {
            _playerPickedGlassesColor = PlayerPrefs.GetInt("PlayerPickedGlassesColor");
        }
        else
        {
            _playerPickedGlassesColor = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedGlassesColor(int value)
    {
        PlayerPickedGlassesColor = value;
    }
    #endregion
    
    #region SHIRT COLOR
    /// <summary>
    /// Index into PlayerShirtColors, valid from 0 to 4.
    /// </summary>
    private static int _playerPickedShirtColor;
    
    public static int PlayerPickedShirtColor
    {
        get { return _playerPickedShirtColor; }
        set
        {
            _playerPickedShirtColor = value;
            SetPrefsPlayerPickedShirtColor();
        }
    }

    public static void SetPrefsPlayerPickedShirtColor()
    {
        PlayerPrefs.SetInt("PlayerPickedShirtColor", _playerPickedShirtColor);
        PlayerPrefs.Save();
    }

    public static void GetPrefsPlayerPickedShirtColor()
    {
        if (PlayerPrefs.HasKey("PlayerPickedShirtColor"))
        {
            _playerPickedShirtColor = PlayerPrefs.GetInt("PlayerPickedShirtColor");
        }
        else
        {
            _playerPickedShirtColor = 0;
        }
    }
    
    /// <summary>
    /// Saves immediately through the property setter.
    /// </summary>
    public static void SetPrefsPlayerPickedShirtColor(int value)
    {
        PlayerPickedShirtColor = value;
    }
    #endregion

    #region PickedItem
    public static ShopItem PlayerPickedHairShopItem
    {
        // Looks up the saved index in a freshly built catalog list. An empty catalog or an index
        // at or past its count throws ArgumentOutOfRangeException.
        get { return CharacterHair[PlayerPickedHair]; }
    }

    public static ShopItem PlayerPickedBeardShopItem
    {
        // Same lookup against the beard catalog.
        get { return CharacterBeard[PlayerPickedBeard]; }
    }
    
    public static ShopItem PlayerPickedGlassesShopItem
    {
        // Same lookup against the glasses catalog.
        get { return CharacterGlasses[PlayerPickedGlasses]; }
    }
    
    public static ShopItem PlayerPickedShirtShopItem
    {
        // Same lookup against the shirt (Bottom) catalog.
        get { return CharacterShirt[PlayerPickedShirt]; }
    }

    #endregion
    
    #region COLORS
    
    /// <summary>
    /// Static initializers run in textual order, so these entries must stay above PlayerColors.
    /// Otherwise the array would be built from default Color32 values.
    /// </summary>
    private static Color32 Color1 = new Color32(255, 247, 207, 255);
    private static Color32 Color2 = new Color32(246, 216, 155, 255);
    private static Color32 Color3 = new Color32(225, 175, 122, 255);
    private static Color32 Color4 = new Color32(188, 148, 106, 255);
    private static Color32 Color5 = new Color32(146, 100, 51, 255);
    private static Color32 Color6 = new Color32(92, 60, 26, 255);
    /// <summary>
    /// Holds the six skin colours indexed by PlayerPickedColor. Color32 is a struct, so the array
    /// holds copies, and later changes to Color1 through Color6 would not reach it.
    /// </summary>
    public static Color32[] PlayerColors = new [] {Color1, Color2, Color3, Color4, Color5, Color6};
    
    private static Color32 ColorHair1 = new Color32(30, 30, 30, 255);
    private static Color32 ColorHair2 = new Color32(230, 180, 85, 255);
    private static Color32 ColorHair3 = new Color32(90, 60, 15, 255);
    private static Color32 ColorHair4 = new Color32(190, 80, 40, 255);
    private static Color32 ColorHair5 = new Color32(200, 200, 200, 255);
    
    /// <summary>
    /// The glasses and shirt palettes below are built from these fields in the same way.
    /// </summary>
    private static Color32 ColorGlass1 = new Color32(10, 10, 10, 255);
    private static Color32 ColorGlass2 = new Color32(250, 250, 250, 255);
    private static Color32 ColorGlass3 = new Color32(240, 0, 0, 255);

    private static Color32 ColorShirt1 = new Color32(0, 0, 0, 255);
    private static Color32 ColorShirt2 = new Color32(255, 255, 255, 255);
    private static Color32 ColorShirt3 = new Color32(240, 0, 0, 255);
    private static Color32 ColorShirt4 = new Color32(0, 130, 0, 255);
    private static Color32 ColorShirt5 = new Color32(0, 0, 130, 255);
    
    public static Color32[] PlayerHairColors = new [] {ColorHair1, ColorHair2, ColorHair3, ColorHair4, ColorHair5};
    /// <summary>
    /// Beard uses the hair colour values, so both palettes have five entries and the same index
    /// gives the same colour for hair and beard.
    /// </summary>
    public static Color32[] PlayerBeardColors = new [] {ColorHair1, ColorHair2, ColorHair3, ColorHair4, ColorHair5};
    /// <summary>
    /// Only three entries here, which is why the glasses colour index tops out at 2.
    /// </summary>
    public static Color32[] PlayerGlassColors = new [] {ColorGlass1, ColorGlass2, ColorGlass3};
    public static Color32[] PlayerShirtColors = new [] {ColorShirt1, ColorShirt2, ColorShirt3, ColorShirt4, ColorShirt5};
    
    #endregion
    
    #region ITEM PICKED COLOR
    public static Color32 PlayerPickedHairColorItem
    {
        // Looks up the saved hair colour index. A value of 5 or more throws
        // IndexOutOfRangeException.
        get { return PlayerHairColors[PlayerPickedHairColor]; }
    }

    public static Color32 PlayerPickedBeardColorItem
    {
        // Same lookup for the beard, over the same five values.
        get { return PlayerBeardColors[PlayerPickedBeardColor]; }
    }
    
    public static Color32 PlayerPickedShirtColorItem
    {
        // Same lookup in the five-entry shirt palette.
        get { return PlayerShirtColors[PlayerPickedShirtColor]; }
    }
    
    public static Color32 PlayerPickedGlassesColorItem
    {
        // Same lookup in the three-entry glasses palette; any index from 3 up throws.
        get { return PlayerGlassColors[PlayerPickedGlassesColor]; }
    }
    #endregion
    
    #region IS BUYED
    /// <summary>
    /// Ownership flags that run parallel to CharacterHair, with one bool per catalog index. The
    /// field is null until PlayerHairBought is first read.
    /// </summary>
    public static List<bool> _playerHairBought;

    /// <summary>
    /// Loads and reconciles the flags once, then returns the same list instance, so later changes
    /// from SetPlayerHairBought show up here.
    /// </summary>
    public static List<bool> PlayerHairBought
    {
        get
        {
            if (_playerHairBought == null)
            {
                _playerHairBought = GetPlayerHairBought();
            }
            return _playerHairBought;
        }
    }
    
    /// <summary>
    /// Reads the saved flags if the key exists, then pads them to the catalog size. It writes the
    /// padded array back only when the sizes differed.
    /// </summary>
    public static List<bool> GetPlayerHairBought()
    {
        List<bool> listBool = new List<bool>();
        
        if (PlayerPrefs.HasKey("_playerHairBought"))
        {
            listBool = PlayerPrefsX.GetBoolArray("_playerHairBought").ToList();
        }

        // Only a count mismatch triggers padding and a save; matching lengths return the stored
        // flags unchanged.
        bool same = listBool.Count == CharacterHair.Count;

        if (!same)
        {
            // Keeps existing entries and appends only the missing indices. For example, stored
            // [true,false,true] with five catalog items gains false,false. A stored list longer
            // than the catalog is not trimmed, but it is still saved again.
            for (int i = 0; i < CharacterHair.Count(); i++)
            {
                if (listBool.Count > i)
                {
                    continue;
                }
                // Index 0 is marked owned only when the list started empty, so a first run owns
                // just the first item: four items give [true,false,false,false].
                listBool.Add(i == 0);
            }
            
            PlayerPrefsX.SetBoolArray("_playerHairBought", listBool.ToArray());
        }

        return listBool;
    } 
    
    /// <summary>
    /// Marks index number as owned and saves the whole list. It uses the backing field directly, so
    /// PlayerHairBought must have been read first or the field is null. A number outside the list
    /// changes no flag but still saves.
    /// </summary>
    public static void SetPlayerHairBought(int number)
    {
        for (int i =0; i < _playerHairBought.Count; i++)
        {
            if (i == number)
            {
                _playerHairBought[i] = true;
            }
        }
        PlayerPrefsX.SetBoolArray("_playerHairBought", _playerHairBought.ToArray());
    }
    
    /// <summary>
    /// Beard ownership flags, following the same reconcile rules as the hair flags and stored under
    /// _playerBeardBought.
    /// </summary>
    public static List<bool> _playerBeardBought;

    public static List<bool> PlayerBeardBought
    {
        get
        {
            if (_playerBeardBought == null)
            {
                _playerBeardBought = GetPlayerBeardBought();
            }
            return _playerBeardBought;
        }
    }
    
    public static List<bool> GetPlayerBeardBought()
    {
        List<bool> listBool = new List<bool>();
        
        if (PlayerPrefs.HasKey("_playerBeardBought"))
        {
            listBool = PlayerPrefsX.GetBoolArray("_playerBeardBought").ToList();
        }

        // The comparison is against the beard catalog count, so adding beard assets grows this
        // list on the next load.
        bool same = listBool.Count == CharacterBeard.Count;

        if (!same)
        {
            for (int i = 0; i < CharacterBeard.Count(); i++)
            {
                if (listBool.Count > i)
                {
                    continue;
                }
                // The first beard item starts owned only when nothing was saved before.
                listBool.Add(i == 0);
            }
            
            PlayerPrefsX.SetBoolArray("_playerBeardBought", listBool.ToArray());
        }

        return listBool;
    } 
    
    /// <summary>
    /// Needs PlayerBeardBought to have loaded the field first. Out-of-range numbers leave the flags
    /// as they are but still rewrite the saved array.
    /// </summary>
    public static void SetPlayerBeardBought(int number)
    {
        for (int i =0; i < _playerBeardBought.Count; i++)
        {
            if (i == number)
            {
                _playerBeardBought[i] = true;
            }
        }
        PlayerPrefsX.SetBoolArray("_playerBeardBought", _playerBeardBought.ToArray());
    }

    /// <summary>
    /// Shirt ownership flags, kept parallel to the ShopItem/Bottom catalog.
    /// </summary>
    public static List<bool> _playerShirtBought;

    public static List<bool> PlayerShirtBought
    {
        get
        {
            if (_playerShirtBought == null)
            {
                _playerShirtBought = GetPlayerShirtBought();
            }
            return _playerShirtBought;
        }
    }
    
    public static List<bool> GetPlayerShirtBought()
    {
        List<bool> listBool = new List<bool>();
        
        if (PlayerPrefs.HasKey("_playerShirtBought"))
        {
            listBool = PlayerPrefsX.GetBoolArray("_playerShirtBought").ToList();
        }

        // A length mismatch with CharacterShirt pads the list and saves it again.
        bool same = listBool.Count == CharacterShirt.Count;

        if (!same)
        {
            for (int i = 0; i < CharacterShirt.Count(); i++)
            {
                if (listBool.Count > i)
                {
                    continue;
                }
                listBool.Add(i == 0);
            }
            
            PlayerPrefsX.SetBoolArray("_playerShirtBought", listBool.ToArray());
        }

        return listBool;
    } 
    
    /// <summary>
    /// Needs PlayerShirtBought to have loaded the field before this call.
    /// </summary>
    public static void SetPlayerShirtBought(int number)
    {
        for (int i =0; i < _playerShirtBought.Count; i++)
        {
            if (i == number)
            {
                _playerShirtBought[i] = true;
            }
        }
        PlayerPrefsX.SetBoolArray("_playerShirtBought", _playerShirtBought.ToArray());
    }
    
    /// <summary>
    /// Glasses ownership flags, kept parallel to CharacterGlasses.
    /// </summary>
    public static List<bool> _playerGlassesBought;

    public static List<bool> PlayerGlassesBought
    {
        get
        {
            if (_playerGlassesBought == null)
            {
                _playerGlassesBought = GetPlayerGlassesBought();
            }
            return _playerGlassesBought;
        }
    }
    
    public static List<bool> GetPlayerGlassesBought()
    {
        List<bool> listBool = new List<bool>();
        
        if (PlayerPrefs.HasKey("_playerGlassesBought"))
        {
            listBool = PlayerPrefsX.GetBoolArray("_playerGlassesBought").ToList();
        }

        // A length mismatch with CharacterGlasses pads the list and saves it again.
        bool same = listBool.Count == CharacterGlasses.Count;

        if (!same)
        {
            for (int i = 0; i < CharacterGlasses.Count(); i++)
            {
                if (listBool.Count > i)
                {
                    continue;
                }
                listBool.Add(i == 0);
            }
            
            PlayerPrefsX.SetBoolArray("_playerGlassesBought", listBool.ToArray());
        }

        return listBool;
    } 
    
    /// <summary>
    /// Needs PlayerGlassesBought to have loaded the field before this call.
    /// </summary>
    public static void SetPlayerGlassesBought(int number)
    {
        for (int i =0; i < _playerGlassesBought.Count; i++)
        {
            if (i == number)
            {
                _playerGlassesBought[i] = true;
            }
        }
        PlayerPrefsX.SetBoolArray("_playerGlassesBought", _playerGlassesBought.ToArray());
    }
    
    #endregion
    
    #region TRAINING VALUES
    
    /// <summary>
    /// Strength level. It starts at 1 when unsaved and changes only through SetPlayerStrenght,
    /// because the setter is private.
    /// </summary>
    private static int _playerStrenght;

    public static int PlayerStrenght
    {
        get { return _playerStrenght; }
        private set
        {
            _playerStrenght = value;
            SetPrefsPlayerStrenght();
        }
    }

    public static void SetPrefsPlayerStrenght()
    {
        // Logs a message on every save before writing and saving the level.
        Debug.Log("save test");
        PlayerPrefs.SetInt("PlayerStrenght", _playerStrenght);
        PlayerPrefs.Save();
    }
    
    public static void GetPrefsPlayerStrenght()
    {
        if (PlayerPrefs.HasKey("PlayerStrenght"))
        {
            _playerStrenght = PlayerPrefs.GetInt("PlayerStrenght");
        }
        else
        {
            // A default level of 1 makes the first upgrade price 25.
            _playerStrenght = 1;
        }
    }

    /// <summary>
    /// Adds value to the level; one upgrade is +1, saved immediately.
    /// </summary>
    public static void SetPlayerStrenght(int value)
    {
        PlayerStrenght += value;
    }
    
    public static int PlayerStrenghtPrice
    {
        get
        {
            // The price doubles with each level. The cast applies to the power before the multiply
            // by 25, so level 1 costs 25, level 2 costs 50 and level 3 costs 100. Level 0 gives a
            // power of 0.5, which truncates to 0, so the price is 0.
            return (int) Mathf.Pow(2, PlayerStrenght - 1) * 25;
        }
    }
    
    public static float PlayerStrenghtValue
    {
        get
        {
            // Divides the level by ten as a float: level 3 gives 0.3 and level 10 gives 1.0.
            return PlayerStrenght / 10f;
        }
    }
    
    /// <summary>
    /// Endurance level, with the same private-setter rule as strength.
    /// </summary>
    private static int _playerEndurance;

    public static int PlayerEndurance
    {
        get { return _playerEndurance; }
        private set
        {
            _playerEndurance = value;
            SetPrefsPlayerEndurance();
        }
    }

    public static void SetPrefsPlayerEndurance()
    {
        // Logs a message on every save, as the strength save does.
        Debug.Log("save test");
        PlayerPrefs.SetInt("PlayerEndurance", _playerEndurance);
        PlayerPrefs.Save();
    }
    
    public static void GetPrefsPlayerEndurance()
    {
        if (PlayerPrefs.HasKey("PlayerEndurance"))
        {
            _playerEndurance = PlayerPrefs.GetInt("PlayerEndurance");
        }
        else
        {
            // Starts at level 1, so the first endurance price is 25.
            _playerEndurance = 1;
        }
    }
    
    /// <summary>
    /// Adds value to the level and saves immediately.
    /// </summary>
    public static void SetPlayerEndurance(int value)
    {
        PlayerEndurance += value;
    }
    
    public static int PlayerEndurancePrice
    {
        get
        {
            // Same doubling price as strength: level 4 costs 8 times 25, which is 200.
            return (int) Mathf.Pow(2, PlayerEndurance - 1) * 25;
        }
    }
    
    public static float PlayerEnduranceValue
    {
        get
        {
            // Level 5 gives an endurance value of 0.5.
            return PlayerEndurance / 10f;
        }
    }
    
    /// <summary>
    /// Technique level, with the same private-setter rule as strength.
    /// </summary>
    private static int _playerTechnique;

    public static int PlayerTechnique
    {
        get { return _playerTechnique; }
        private set
        {
            _playerTechnique = value;
            SetPrefsPlayerTechnique();
        }
    }

    public static void SetPrefsPlayerTechnique()
    {
        // Logs a message on every save, as the other stat saves do.
        Debug.Log("save test");
        PlayerPrefs.SetInt("PlayerTechnique", _playerTechnique);
        PlayerPrefs.Save();
    }
    
    public static void GetPrefsPlayerTechnique()
    {
        if (PlayerPrefs.HasKey("PlayerTechnique"))
        {
            _playerTechnique = PlayerPrefs.GetInt("PlayerTechnique");
        }
        else
        {
            // Starts at level 1, so the first technique price is 25.
            _playerTechnique = 1;
        }
    }
    
    /// <summary>
    /// Adds value to the level and saves immediately.
    /// </summary>
    public static void SetPlayerTechnique(int value)
    {
        PlayerTechnique += value;
    }
    
    public static int PlayerTechniquePrice
    {
        get
        {
            // Same doubling price: level 2 costs 50.
            return (int) Mathf.Pow(2, PlayerTechnique - 1) * 25;
        }
    }
    
    public static float PlayerTechniqueValue
    {
        get
        {
            // Divides the level by ten, as the other stat values do.
            return PlayerTechnique / 10f;
        }
    }
    
    #endregion
    
    #region LIKE FACEBOOK - INSTAGRAM

    /// <summary>
    /// Cached flag that is refreshed from storage on each read whenever the key exists; it is false
    /// until one is saved.
    /// </summary>
    private static bool _facebookWasClicked;

    /// <summary>
    /// The getter reads storage again on every access instead of loading once, so a value saved
    /// elsewhere under the same key is picked up.
    /// </summary>
    public static bool FacebookWasClicked
    {
        get
        {
            if (PlayerPrefs.HasKey("_facebookWasClicked"))
            {
                _facebookWasClicked = PlayerPrefsX.GetBool("_facebookWasClicked");
            }

            return _facebookWasClicked;
        }
        // Updates the field and stores it through PlayerPrefsX.SetBool under the key the getter
        // checks.
        set { 
            _facebookWasClicked = value;
            PlayerPrefsX.SetBool("_facebookWasClicked", _facebookWasClicked);
        }
    }
    
    /// <summary>
    /// Follows the same read-through pattern as the Facebook flag, under its own key.
    /// </summary>
    private static bool _instagramWasClicked;

    public static bool InstagramWasClicked
    {
        get
        {
            if (PlayerPrefs.HasKey("_instagramWasClicked"))
            {
                _instagramWasClicked = PlayerPrefsX.GetBool("_instagramWasClicked");
            }

            return _instagramWasClicked;
        }
        // Updates the field and stores it under the key the getter checks.
        set { 
            _instagramWasClicked = value;
            PlayerPrefsX.SetBool("_instagramWasClicked", _instagramWasClicked);
        }
    }

    #endregion

}
