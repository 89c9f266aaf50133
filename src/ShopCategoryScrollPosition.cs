/// <summary>
/// Where the shop's scroll view shows a category (1 is the top).
/// </summary>
[System.Serializable]
public class ShopCategoryScrollPosition
{
    public string category;
    public float scrollPosition;
}
