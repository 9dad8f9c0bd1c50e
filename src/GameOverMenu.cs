using UnityEngine;

/// <summary>
/// Disabled in the level until Reset enables it after the last life; it then stores the beaten
/// records and shows the run's distance and energy.
/// </summary>
public class GameOverMenu : MonoBehaviour
{
	public GUISkin skin;
	
	void Start()
	{
		if (Reset.Length > PlayerPrefs.GetInt("MaxDistance", 0))
		{
			AchieveManager.Instance.SetNewDistanceRecord(Reset.Length);
		}
		if (Coin.Collect > PlayerPrefs.GetInt("MaxMoney", 0))
		{
			AchieveManager.Instance.SetNewEnergyRecord(Coin.Collect);
		}
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		float width = Screen.width / 2;
		GUI.Window(254, new Rect(Screen.width / 2 - width / 2, Screen.height / 4, width, Screen.height / 2), Menu, "Game Over");
	}
	
	void Menu(int windowID)
	{
		GUILayout.FlexibleSpace();
		GUILayout.Label("Distance: " + Reset.Length + " km");
		GUILayout.Label("Energy: " + Coin.Collect);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Retry", GUILayout.Height(Screen.height / 10)))
		{
			Application.LoadLevel("Scene");
		}
		if (GUILayout.Button("Menu", GUILayout.Height(Screen.height / 10)))
		{
			Application.LoadLevel(0);
		}
	}
}
