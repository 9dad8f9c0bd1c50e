/// <summary>
/// An energy pack sold through the app store; ShopAgent fills in its price text.
/// </summary>
[System.Serializable]
public class IAPItem
{
	public string id;
	public string price;
	public int energy;
}
