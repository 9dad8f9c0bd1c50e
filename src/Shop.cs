using UnityEngine;

/// <summary>
/// The Power Up! screen: power-ups bought with the energy owned (TotalMoney), and energy packs
/// bought through ShopAgent.
/// </summary>
public class Shop
{
	private StartMenu menu;
	private ShopItem[] items;
	private string message = string.Empty;
	
	public Shop(StartMenu menu, ShopItem[] items)
	{
		this.menu = menu;
		this.items = items;
	}
	
	public void Initialize()
	{
		message = string.Empty;
		ShopAgent.Instance.Initialize(menu.IAPItems);
	}
	
	public void OnGUI()
	{
		int money = PlayerPrefs.GetInt("TotalMoney", 0);
		GUILayout.FlexibleSpace();
		GUILayout.Label("Energy: " + money);
		foreach (ShopItem item in items)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(item.name + " x" + PlayerPrefs.GetInt(item.key, 0));
			GUILayout.FlexibleSpace();
			GUILayout.Label(item.price + " energy");
			if (GUILayout.Button("Buy " + item.name, GUILayout.Height(Screen.height / 10)))
			{
				if (money >= item.price)
				{
					PlayerPrefs.SetInt("TotalMoney", money - item.price);
					PlayerPrefs.SetInt(item.key, PlayerPrefs.GetInt(item.key, 0) + 1);
					message = item.name + " bought";
				}
				else
				{
					message = "Not enough energy";
				}
			}
			GUILayout.EndHorizontal();
		}
		foreach (IAPItem pack in ShopAgent.Instance.Items)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(pack.energy + " energy");
			GUILayout.FlexibleSpace();
			GUILayout.Label(pack.price);
			if (GUILayout.Button("Buy " + pack.energy + " energy", GUILayout.Height(Screen.height / 10)))
			{
				// The energy is added only when the store says the purchase went through.
				if (ShopAgent.Instance.Purchase(pack.id))
				{
					PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney", 0) + pack.energy);
					message = pack.energy + " energy bought";
				}
				else
				{
					message = "Purchase not completed";
				}
			}
			GUILayout.EndHorizontal();
		}
		if (message.Length > 0)
		{
			GUILayout.Label(message);
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Return", GUILayout.Height(Screen.height / 8)))
		{
			menu.Switch(menu.Return);
		}
	}
}
