// Kinds of outfit items sold in the shop.
public enum ShopItemType
{
    /// <summary>
    /// The values are written out, so reordering the members keeps each number.
    /// </summary>
    Hair = 0,
    Beard = 1,
    Glasses = 2,
    Shirt = 3,
    Skin = 4
}
