/*
 * kCurrentItemPickingView gives the category indices the shop uses for views, buttons and animator
 * values. ShopItem serves as both a data record and a picker cell: SetData fills it and calls
 * Refresh, which draws the price badge, sprite and tint and clears the picked marker. A click
 * marks the cell and runs the stored callback. ChooseItem saves the item and a color index to
 * GameManager preferences.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum kCurrentItemPickingView
{
    Skin,
    Hair,
    Beard,
    Glasses,
    Shirt
}

public class ShopItem : MonoBehaviour
{
    [Header("Properties")]
    public int ItemPrice;
    public Sprite ItemSprite;
    public Sprite ItemSpriteDetal;

    public Color32 ItemColor;
    public ShopItemType ShopItemType;
    public int ItemNumber;

    [Header("Fields")]
    public Image ItemImage;
    public Text ItemPriceText;
    public GameObject ItemPicked;
    private Action OnClickAction;

    /// <summary>
    /// Identity used to match cells with GameManager's item lists: the type name plus the number,
    /// so Hair with ItemNumber 3 gives Hair3.
    /// </summary>
    public string GetItemId
    {
        get
        {
            string type = ShopItemType.ToString();
            return type + ItemNumber;
        }
    }

    public void SetData(int itemPrice, Sprite itemSprite, Color32 ItemColor, Action OnClickAction, ShopItemType ShopItemType, int ItemNumber)
    {
        ItemPrice = itemPrice;
        ItemSprite = itemSprite;
        this.ItemColor = ItemColor;
        this.OnClickAction = OnClickAction;
        this.ShopItemType = ShopItemType;
        this.ItemNumber = ItemNumber;
        Refresh();
    }

    public void Refresh()
    {

        // The price badge is the price text's parent. It is hidden for prices of 0 or less.
        if (ItemPrice > 0)
        {
            ItemPriceText.transform.parent.gameObject.SetActive(true);
            ItemPriceText.text = ItemPrice + string.Empty;
        }
        else
        {
            ItemPriceText.transform.parent.gameObject.SetActive(false);
        }

        ItemImage.sprite = ItemSprite;
        ItemImage.color = ItemColor;
        // New or refreshed cells start unmarked; the shop marks the saved one afterwards.
        Picked(false);
    }

    public void Picked(bool active)
    {
        this.ItemPicked.SetActive(active);
    }

    public void OnClickItem()
    {
        Picked(true);
        if (OnClickAction != null)
        {
            OnClickAction();
        }
    }

    /// <summary>
    /// Finds this item's position in GameManager's list for its type by id, then saves it with the
    /// color index. With no match the position stays 0, and with duplicates the last match wins. A
    /// Skin item matches no case, so nothing is saved.
    /// </summary>
    public void ChooseItem(int pickedColorItemNumber)
    {
        int number = 0;

        //get shop items for item type
        List<ShopItem> CharacterItems = new List<ShopItem>();
        switch (ShopItemType)
        {
            case ShopItemType.Beard:
                CharacterItems = GameManager.CharacterBeard;
                break;

            case ShopItemType.Hair:
                CharacterItems = GameManager.CharacterHair;
                break;

            case ShopItemType.Glasses:
                CharacterItems = GameManager.CharacterGlasses;
                break;

            case ShopItemType.Shirt:
                CharacterItems = GameManager.CharacterShirt;
                break;
        }

        for (int i = 0; i < CharacterItems.Count; i++)
        {
            if (GetItemId == CharacterItems[i].GetItemId)
            {
                number = i;
            }
        }

        switch (ShopItemType)
        {
            case ShopItemType.Beard:
                GameManager.SetPrefsPlayerPickedBeard(number);
                GameManager.SetPrefsPlayerPickedBeardColor(pickedColorItemNumber);
                break;

            case ShopItemType.Hair:
                GameManager.SetPrefsPlayerPickedHair(number);
                GameManager.SetPrefsPlayerPickedHairColor(pickedColorItemNumber);
                break;

            case ShopItemType.Glasses:
                GameManager.SetPrefsPlayerPickedGlasses(number);
                GameManager.SetPrefsPlayerPickedGlassesColor(pickedColorItemNumber);
                break;

            case ShopItemType.Shirt:
                GameManager.SetPrefsPlayerPickedShirt(number);
                GameManager.SetPrefsPlayerPickedShirtColor(pickedColorItemNumber);
                break;
        }
        Debug.Log("index" + number);
    }
}
