/*
 * Drives the character outfit shop. Choosing a category builds a picker of item cells and a row of
 * color swatches, and clicks on them restyle the preview character through
 * PlayerCharacter.Instance. SetViewItemsOnClick rebuilds the cells first and then calls SetView,
 * which opens or collapses the category, rebuilds the swatches and refreshes the buy button. The
 * steps share state: CurrentPickedItem and CurrentShopItems for the cells, tmpColor and
 * pickedColorItemNumber for the swatch color, and playerColorNumber for skin. The buy button
 * charges outfit coins for unowned priced items, records ownership in GameManager and saves the
 * choice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerShop : MonoBehaviour
{
    public Transform ShopItemPickerContent;
    public Transform ShopItemPickerColorContent;
    public Transform ShopItemsButtons;
    public Sprite  ColorSpriteItem;
    public Animator ShopAnimator;


    public Button SelectButton;
    public Text BuyButtonPriceText;


    public GameObject InfoGamObject;

    public GameObject FacebookCoinsExtra;
    public GameObject InstagramCoinsExtras;

    /// <summary>
    /// Index of the skin color picked in the Skin view. ChooseItem saves it when no item is picked.
    /// </summary>
    private int playerColorNumber;
    /// <summary>
    /// Palette index of the highlighted swatch. It is passed to ShopItem.ChooseItem so the item's
    /// color is saved with it.
    /// </summary>
    private int pickedColorItemNumber;

    /// <summary>
    /// Cells now in the picker, in the same order as their source list, so a list index from a
    /// click callback selects the matching cell.
    /// </summary>
    List<ShopItem> CurrentShopItems = new List<ShopItem>();
    /// <summary>
    /// Cell whose item is shown and priced on the buy button. It is null in the Skin view and right
    /// after a category change.
    /// </summary>
    ShopItem CurrentPickedItem;

    /// <summary>
    /// Tint applied to item images. Each swatch click replaces it, and so does the saved color when
    /// the swatches are rebuilt.
    /// </summary>
    private Color32 tmpColor = Color.grey;

    /// <summary>
    /// Last category requested from SetView, kept even when the toggle collapses _view to -1.
    /// SetCurrentColor uses it to find the image slot.
    /// </summary>
    private int _characterItemView;
    /// <summary>
    /// Open category as a kCurrentItemPickingView value, or -1 when collapsed. It drives the
    /// animator, the swatches and the button highlight.
    /// </summary>
    private int _view;


    private void Start()
    {
        // Because _view starts at 0, this call toggles it to -1. The shop therefore opens
        // collapsed, with no swatches and no highlighted category button.
        SetView(0);
        CheckSocialIcons();
    }

    /// <summary>
    /// Only the cell at colorNumber stays marked. The index refers to the skin list built by
    /// SetColorsPicker, where position i is also the palette index.
    /// </summary>
    public void SetPlayerColor(int colorNumber)
    {
        int i = 0;
        foreach (ShopItem shop in CurrentShopItems)
        {
            shop.Picked(i == colorNumber);
            i++;
        }

        playerColorNumber = colorNumber;
        PlayerCharacter.Instance.UpdateColor(playerColorNumber);
    }

    /// <summary>
    /// Stores the clicked swatch index, tints the current category's image with that color, then
    /// moves the highlight. Colors is the palette captured when the swatches were built, so number
    /// indexes that same array.
    /// </summary>
    public void SetPlayerColorItem(int number, Color32[] Colors)
    {


        Debug.Log(Colors.Count() +" | " + number);
        pickedColorItemNumber = number;
        tmpColor = Colors[number];
        SetCurrentColor();

        PickedColor(number);
    }


    /// <summary>
    /// Inactive children are skipped, so i counts only the shown swatches and lines up with the
    /// palette index in number.
    /// </summary>
    public void PickedColor(int number)
    {
        int i = 0;
        foreach (Transform Col in ShopItemPickerColorContent)
        {
            if (!Col.gameObject.activeSelf) continue;

            Col.GetComponent<ItemPicked>().IsOn(i == number);
            i++;
        }
    }
    /// <summary>
    /// Runs from an item cell's click. It marks that cell and makes it the priced item, then copies
    /// the source item's sprites onto the matching character image with the current tint. Sprites
    /// are read from the source list because SetData does not copy ItemSpriteDetal to the cells.
    /// </summary>
    public void SetPlayerItem(int itemNumber, List<ShopItem> shopItems)
    {
        int i = 0;
        foreach (ShopItem shop in CurrentShopItems)
        {
            bool isPicked = i == itemNumber;
            shop.Picked(isPicked);
            if (isPicked)
            {
                CurrentPickedItem = shop;
                SetBuyButton();
            }

            i++;
        }

        // The item's type chooses which of the character's image slots is restyled.
        Image image = null;
        switch (shopItems[itemNumber].ShopItemType)
        {
            case ShopItemType.Beard:
                image = PlayerCharacter.Instance.PlayerBeardUI;
                break;

            case ShopItemType.Hair:
                image = PlayerCharacter.Instance.PlayerHairUI;
                break;

            case ShopItemType.Glasses:
                image = PlayerCharacter.Instance.PlayerGlassesUI;
                break;

            case ShopItemType.Shirt:
                image = PlayerCharacter.Instance.PlayerShirtUI;
                break;
        }
        image.sprite = shopItems[itemNumber].ItemSprite;
        image.color = tmpColor;
        image.preserveAspect = true;

        // An item with no sprite hides the slot instead of drawing an empty image.
        image.gameObject.SetActive(image.sprite != null);

        // The slot's first child is the detail layer. It gets the detail sprite but is not given
        // tmpColor here.
        Image detailImage = image.transform.GetChild(0).GetComponent<Image>();
        detailImage.sprite = shopItems[itemNumber].ItemSpriteDetal;
        detailImage.preserveAspect = true;
        detailImage.gameObject.SetActive(detailImage.sprite != null);
    }

    /// <summary>
    /// Shows CHOOSE when there is no item, a free item or an owned one. Otherwise it shows EXCHANGE
    /// with the price and turns on the button's second child. Example: an unowned item priced 120
    /// shows EXCHANGE and 120.
    /// </summary>
    public void SetBuyButton()
    {
        if (CurrentPickedItem == null || CurrentPickedItem.ItemPrice <= 0 ||
            HasBoughtItem)
        {
            SelectButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = "CHOOSE";
            SelectButton.gameObject.transform.GetChild(1).gameObject.SetActive(false);

            BuyButtonPriceText.text = string.Empty;
        }
        else
        {
            SelectButton.gameObject.transform.GetChild(0).GetComponent<Text>().text = "EXCHANGE ";
            SelectButton.gameObject.transform.GetChild(1).gameObject.SetActive(true);

            BuyButtonPriceText.text = CurrentPickedItem.ItemPrice + string.Empty;
        }
    }

    /// <summary>
    /// Finds the picked item's position in GameManager's list for its type by matching GetItemId,
    /// then returns the bought flag at that position. Example: a Hair cell with ItemNumber 4 has
    /// the id Hair4; if that id sits at position 2 of _characterHair, PlayerHairBought[2] is
    /// returned. Skin items and ids with no match give false.
    /// </summary>
    public bool HasBoughtItem
    {
        get
        {
            if (CurrentPickedItem == null) return false;

            List<ShopItem> CharacterItems = new List<ShopItem>();
            switch (CurrentPickedItem.ShopItemType)
            {
                case ShopItemType.Beard:
                    CharacterItems = GameManager._characterBeard.ToList();
                    break;

                case ShopItemType.Hair:
                    CharacterItems = GameManager._characterHair.ToList();
                    break;

                case ShopItemType.Glasses:
                    CharacterItems = GameManager._characterGlasses.ToList();
                    break;

                case ShopItemType.Shirt:
                    CharacterItems = GameManager._characterShirt.ToList();
                    break;
            }

            int i = 0;
            foreach (var item in CharacterItems)
            {
                if (item.GetItemId == CurrentPickedItem.GetItemId)
                {
                    switch (CurrentPickedItem.ShopItemType)
                    {
                        case ShopItemType.Beard:
                            return GameManager.PlayerBeardBought[i];

                        case ShopItemType.Hair:
                            return GameManager.PlayerHairBought[i];

                        case ShopItemType.Glasses:
                            return GameManager.PlayerGlassesBought[i];

                        case ShopItemType.Shirt:
                            return GameManager.PlayerShirtBought[i];
                    }
                }
                i++;
            }

            return false;
        }

    }

    /// <summary>
    /// The category's type comes from the first item GameManager returns for _characterItemView.
    /// tmpColor is then applied to that slot's image.
    /// </summary>
    public void SetCurrentColor()
    {

        Image image = null;
        switch (GameManager.GetShopItemByView(_characterItemView).FirstOrDefault().ShopItemType)
        {
            case ShopItemType.Beard:
                image = PlayerCharacter.Instance.PlayerBeardUI;
                break;

            case ShopItemType.Hair:
                image = PlayerCharacter.Instance.PlayerHairUI;
                break;

            case ShopItemType.Glasses:
                image = PlayerCharacter.Instance.PlayerGlassesUI;
                break;

            case ShopItemType.Shirt:
                image = PlayerCharacter.Instance.PlayerShirtUI;
                break;
        }
        image.color = tmpColor;

    }

    public void OnClose()
    {

    }

    /// <summary>
    /// Rebuilds the swatch row for a category from GameManager's palette and highlights the saved
    /// color. A negative view or the Skin view yields no swatches. Beard draws from the hair
    /// palette but keeps its own saved index.
    /// </summary>
    public void SetItemsPickerColor(int view)
    {
        // The first child is cloned as the swatch template, and it is hidden so it never shows as
        // a swatch itself.
        GameObject colorTemplate = ShopItemPickerColorContent.GetChild(0).gameObject;
        colorTemplate.SetActive(false);
        MonoBehaviourHelpers.RemoveAllChilds(ShopItemPickerColorContent, true);


        int colorNumber = 0;
        Color32[] colorItems = new Color32[0];

        if (view >= 0)
        {
            switch (view)
            {
                case (int) kCurrentItemPickingView.Skin:
                    {
                        colorItems = new Color32[0];
                        break;
                    }
                case (int) kCurrentItemPickingView.Hair:
                    {
                        colorItems = GameManager.PlayerHairColors;
                        colorNumber = GameManager.PlayerPickedHairColor;
                        break;
                    }

                case (int) kCurrentItemPickingView.Beard:
                    {
                        colorItems = GameManager.PlayerHairColors;
                        colorNumber = GameManager.PlayerPickedBeardColor;
                        break;
                    }

                case (int) kCurrentItemPickingView.Glasses:
                    {
                        colorItems = GameManager.PlayerGlassColors;
                        colorNumber = GameManager.PlayerPickedGlassesColor;
                        break;
                    }
                case (int) kCurrentItemPickingView.Shirt:
                    {
                        colorItems = GameManager.PlayerShirtColors;
                        colorNumber = GameManager.PlayerPickedShirtColor;
                        break;
                    }
            }
        }

        for (int i = 0; i < colorItems.Count(); i++)
        {
            GameObject obj = Instantiate(colorTemplate);
            obj.transform.SetParent(ShopItemPickerColorContent, false);
            obj.gameObject.SetActive(true);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<Image>().color = colorItems[i];

            Button btn = obj.GetComponent<Button>();
            if (btn == null)
                btn = obj.AddComponent<Button>();

            // This is a per-iteration copy. A lambda capturing i directly would see the loop
            // variable's final value, colorItems.Count(), in every listener.
            int number = i;
            btn.onClick.AddListener(() => { SetPlayerColorItem(number, colorItems); });


            // Seeding tmpColor and pickedColorItemNumber from the saved index means an item chosen
            // without touching a swatch keeps its saved color. If the saved index lies past the
            // palette, neither value changes.
            bool isOn = i == colorNumber;
            obj.GetComponent<ItemPicked>().IsOn(isOn);
            if (isOn)
            {
                tmpColor = colorItems[i];
                pickedColorItemNumber = i;
            }
        }

        // Runs last so the label reflects the CurrentPickedItem that was set before SetView called
        // this method.
        SetBuyButton();
    }

    /// <summary>
    /// Fills the picker with one free cell per skin color: the shared color sprite tinted with the
    /// palette entry, type Skin and item number i. The saved skin color starts marked and becomes
    /// playerColorNumber.
    /// </summary>
    public void SetColorsPicker()
    {

        GameObject template = ShopItemPickerContent.GetChild(0).gameObject;
        template.SetActive(false);
        MonoBehaviourHelpers.RemoveAllChilds(ShopItemPickerContent, true);
        CurrentShopItems.Clear();
        


        ShopItem itemTemplate = template.GetComponent<ShopItem>();

        for (int i = 0; i < GameManager.PlayerColors.Count(); i++)
        {
            var obj =  Instantiate(itemTemplate);
            obj.transform.SetParent(ShopItemPickerContent, false);
            obj.gameObject.SetActive(true);
            obj.transform.localScale = Vector3.one;

            int number = i;
            obj.SetData(0, ColorSpriteItem, GameManager.PlayerColors[i], () => { SetPlayerColor(number); },
                    ShopItemType.Skin, i);
            
            CurrentShopItems.Add(obj);

            if (i == GameManager.PlayerPickedColor)
            {
                playerColorNumber = i;
                obj.Picked(true);
            }
        }
    }
    /// <summary>
    /// Fills the picker with clones of shopItems, each wired to SetPlayerItem with its list index.
    /// It marks the view's saved item and makes it CurrentPickedItem.
    /// </summary>
    public void SetItemPicker(List<ShopItem> shopItems, int view)
    {
        GameObject template = ShopItemPickerContent.GetChild(0).gameObject;
        template.SetActive(false);
        MonoBehaviourHelpers.RemoveAllChilds(ShopItemPickerContent, true);
        CurrentShopItems.Clear();


        ShopItem itemTemplate = template.GetComponent<ShopItem>();

        for (int i = 0; i < shopItems.Count(); i++)
        {
            var obj = Instantiate(itemTemplate);
            obj.transform.SetParent(ShopItemPickerContent, false);
            obj.gameObject.SetActive(true);
            obj.transform.localScale = Vector3.one;

            int number = i;
            obj.SetData(
                shopItems[i].ItemPrice,
                shopItems[i].ItemSprite,
                shopItems[i].ItemColor,
                () => { SetPlayerItem(number, shopItems); },
                shopItems[i].ShopItemType, shopItems[i].ItemNumber);

            CurrentShopItems.Add(obj);

            //pick the saved item
            switch (view)
            {
                case (int) kCurrentItemPickingView.Skin:
                case (int) kCurrentItemPickingView.Hair:
                    if (i == GameManager.PlayerPickedHair)
                    {
                        obj.Picked(true);
                        CurrentPickedItem = obj;
                    }

                    break;

                case (int) kCurrentItemPickingView.Beard:
                    if (i == GameManager.PlayerPickedBeard)
                    {
                        obj.Picked(true);
                        CurrentPickedItem = obj;
                    }
                    break;

                case (int) kCurrentItemPickingView.Glasses:
                    if (i == GameManager.PlayerPickedGlasses)
                    {
                        obj.Picked(true);
                        CurrentPickedItem = obj;
                    }
                    break;

                case (int) kCurrentItemPickingView.Shirt:
                    if (i == GameManager.PlayerPickedShirt)
                    {
                        obj.Picked(true);
                        CurrentPickedItem = obj;
                    }
                    break;
            }
        }

        // CurrentPickedItem is now either the saved item or the null set by SetViewItemsOnClick,
        // and the buy label follows it.
        SetBuyButton();
    }


    /// <summary>
    /// Handler for the category buttons. Clearing CurrentPickedItem first stops an item from the
    /// previous category from being priced, bought or chosen in this one. The picker is rebuilt
    /// before SetView so that the swatch rebuild inside SetView refreshes the buy button for the
    /// new item. Clicking the open category rebuilds the picker but collapses the view.
    /// </summary>
    public void SetViewItemsOnClick(int view)
    {
        CurrentPickedItem = null;
        switch (view)
        {
            case (int) kCurrentItemPickingView.Skin:
                SetColorsPicker();
                break;

            case (int) kCurrentItemPickingView.Hair:
                SetItemPicker(GameManager.CharacterHair, view);
                break;

            case (int) kCurrentItemPickingView.Beard:
                SetItemPicker(GameManager.CharacterBeard, view);
                break;

            case (int) kCurrentItemPickingView.Glasses:
                SetItemPicker(GameManager.CharacterGlasses, view);
                break;

            case (int) kCurrentItemPickingView.Shirt:
                SetItemPicker(GameManager.CharacterShirt, view);
                break;
        }

        SetView(view);
    }

    /// <summary>
    /// Acts as a toggle: asking for the open category sets _view to -1 and closes it. Example: with
    /// _view 2, SetView(2) gives -1, so the animator gets -1, no swatches are built and no category
    /// button is highlighted. SetView(3) then opens category 3.
    /// </summary>
    public void SetView(int view)
    {
        if (view == _view)
        {
            _view = -1;
        }
        else
            _view = view;

        _characterItemView = view;
        ShopAnimator.SetInteger("view", _view);
        SetItemsPickerColor(_view);
        PlayerCharacter.Instance.UpdateCharacterLook();
        SetShopItemsButtonsUI();
    }

    /// <summary>
    /// Charges only when the item is not owned. For an unowned item priced 150 that passes
    /// CanBuyOutfit(150), 150 outfit coins are taken and its bought flag is set at its position in
    /// GameManager's list. An unaffordable item returns early, so nothing is chosen, and owned
    /// items skip the charge. Afterwards the choice is saved and the label refreshed, turning to
    /// CHOOSE once bought.
    /// </summary>
    public void BuyButtonOnClick()
    {
        if (CurrentPickedItem != null)
        {
            bool hasBought = HasBoughtItem;
            if (!hasBought && !GameManager.CanBuyOutfit(CurrentPickedItemPrice))
                return;

            if (!hasBought)
            {
                GameManager.SetPlayerCoinsOutfit(-CurrentPickedItemPrice);
            }

            List<ShopItem> CharacterItems = new List<ShopItem>();
            switch (CurrentPickedItem.ShopItemType)
            {
                case ShopItemType.Beard:
                    CharacterItems = GameManager._characterBeard.ToList();
                    break;

                case ShopItemType.Hair:
                    CharacterItems = GameManager._characterHair.ToList();
                    break;

                case ShopItemType.Glasses:
                    CharacterItems = GameManager._characterGlasses.ToList();
                    break;

                case ShopItemType.Shirt:
                    CharacterItems = GameManager._characterShirt.ToList();
                    break;
            }

            // The index is the item's position in GameManager's list for its type, the same
            // position HasBoughtItem reads.
            int i = 0;
            foreach (var item in CharacterItems)
            {
                if (item.GetItemId == CurrentPickedItem.GetItemId)
                {
                    switch (CurrentPickedItem.ShopItemType)
                    {
                        case ShopItemType.Beard:
                            GameManager.SetPlayerBeardBought(i);
                            break;

                        case ShopItemType.Hair:
                            GameManager.SetPlayerHairBought(i);
                            break;

                        case ShopItemType.Glasses:
                            GameManager.SetPlayerGlassesBought(i);
                            break;

                        case ShopItemType.Shirt:
                            GameManager.SetPlayerShirtBought(i);
                            break;
                    }
                
                }
                i++;
            }


        }
        ChooseItem();
        SetBuyButton();
    }

    /// <summary>
    /// With no picked item, the Skin view saves the skin color index. Otherwise the item saves
    /// itself with the current swatch index. With no item and the view collapsed, nothing is saved.
    /// </summary>
    public void ChooseItem()
    {
        if (CurrentPickedItem == null && _view == (int) kCurrentItemPickingView.Skin)
        {
            GameManager.SetPrefsPlayerPickedColor(playerColorNumber);
        }
        else if (CurrentPickedItem != null)
        {
            CurrentPickedItem.ChooseItem(pickedColorItemNumber);
        }
    }

    /// <summary>
    /// Gives 0 when nothing is picked.
    /// </summary>
    public int CurrentPickedItemPrice
    {
        get
        {
            if (CurrentPickedItem == null)
                return 0;

            return CurrentPickedItem.ItemPrice;
        }
    }

    /// <summary>
    /// Highlights the child whose position equals _view, so the buttons must be ordered as the
    /// kCurrentItemPickingView values. With _view at -1, no button is highlighted.
    /// </summary>
    public void SetShopItemsButtonsUI()
    {
        int i = 0;
        foreach (Transform child in ShopItemsButtons)
        {
            SetButtonUI(child.gameObject, _view == i);
            i++;
        }
    }

    /// <summary>
    /// Swaps the colors of the button background and its first child image. Selected gets a dark
    /// translucent background (alpha 205 of 255) with a white child; unselected gets the reverse.
    /// </summary>
    public void SetButtonUI(GameObject buttonGameObject, bool isOn)
    {
        if (isOn)
        {
            buttonGameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 205);
            buttonGameObject.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            return;
        }

        buttonGameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        buttonGameObject.transform.GetChild(0).gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 205);
    }

    /// <summary>
    /// Adds 300 outfit coins with no cost and no limit.
    /// </summary>
    public void AddMoney()
    {
        GameManager.PlayerCoinsOutfit += 300;
    }

    public void ShowInfo()
    {
        InfoGamObject.gameObject.SetActive(true);
    }

    public void HideInfo()
    {
        InfoGamObject.gameObject.SetActive(false);
    }

    private bool _facebookWasClicked;
    private bool _instagramWasClicked;

    /// <summary>
    /// Facebook gives 30 training coins, Instagram 30 outfit coins, each on the first click only. The
    /// flag is saved before CheckSocialIcons so the bonus badge hides at once.
    /// </summary>
    public void OnFacebookClick()
    {
        _facebookWasClicked = true;
        if (!GameManager.FacebookWasClicked)
            GameManager.SetPlayerCoinsTrain(30);
        GameManager.FacebookWasClicked = true;


        CheckSocialIcons();

        Application.OpenURL("https://www.facebook.com/samplegamemaker");
    }

    public void OnInstagramClick()
    {
        _instagramWasClicked = true;
        if (!GameManager.InstagramWasClicked)
            GameManager.SetPlayerCoinsOutfit(30);
        GameManager.InstagramWasClicked = true;

        CheckSocialIcons();

        Application.OpenURL("https://www.instagram.com/sample_game_maker/");
    }

    /// <summary>
    /// Counts AddCoins calls toward the next grant and resets at 10.
    /// </summary>
    private int addCoinsClicks;

    /// <summary>
    /// Every tenth call grants 30 training and 30 outfit coins. Calls one to nine only count; the
    /// tenth pays out and restarts the count.
    /// </summary>
    public void AddCoins()
    {
        addCoinsClicks++;
        if (addCoinsClicks >= 10)
        {
            addCoinsClicks = 0;
            GameManager.SetPlayerCoinsTrain(30);
            GameManager.SetPlayerCoinsOutfit(30);
        }
    }

    /// <summary>
    /// Each bonus badge stays visible until its saved clicked flag is set.
    /// </summary>
    public void CheckSocialIcons()
    {
        FacebookCoinsExtra.gameObject.SetActive(!GameManager.FacebookWasClicked);
        InstagramCoinsExtras.gameObject.SetActive(!GameManager.InstagramWasClicked);
    }

}
