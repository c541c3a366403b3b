using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's character preview: the skin image and one image per outfit layer, each layer with
/// its detail image as child 0. Instance points to the live preview and is cleared when it is
/// destroyed.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
    public static PlayerCharacter Instance;

    public Image PlayerSkinUI;
    public Image PlayerHairUI;
    public Image PlayerBeardUI;
    public Image PlayerGlassesUI;
    public Image PlayerShirtUI;


    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void UpdateColor(int colorNumber)
    {
        PlayerSkinUI.color = GameManager.PlayerColors[colorNumber];
    }

    /// <summary>
    /// Shows the saved skin colour and the saved item of each layer in its saved colour.
    /// </summary>
    public void UpdateCharacterLook()
    {
        UpdateColor(GameManager.PlayerPickedColor);
        SetItem(PlayerHairUI, GameManager.PlayerPickedHairShopItem, GameManager.PlayerPickedHairColorItem);
        SetItem(PlayerBeardUI, GameManager.PlayerPickedBeardShopItem, GameManager.PlayerPickedBeardColorItem);
        SetItem(PlayerGlassesUI, GameManager.PlayerPickedGlassesShopItem, GameManager.PlayerPickedGlassesColorItem);
        SetItem(PlayerShirtUI, GameManager.PlayerPickedShirtShopItem, GameManager.PlayerPickedShirtColorItem);
    }

    /// <summary>
    /// An item with no sprite stands for "none", so its layer is hidden, as in PlayerShop.SetPlayerItem.
    /// </summary>
    void SetItem(Image image, ShopItem item, Color32 color)
    {
        image.sprite = item.ItemSprite;
        image.color = color;
        image.preserveAspect = true;
        image.gameObject.SetActive(image.sprite != null);

        Image detail = image.transform.GetChild(0).GetComponent<Image>();
        detail.sprite = item.ItemSpriteDetal;
        detail.preserveAspect = true;
        detail.gameObject.SetActive(detail.sprite != null);
    }
}
