/// <summary>
/// A power-up sold for energy; buying one adds one to its PlayerPrefs key.
/// </summary>
[System.Serializable]
public class ShopItem
{
	public string name;
	public string key;
	public int price;
}
