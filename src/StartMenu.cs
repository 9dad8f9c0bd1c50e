/*
 * Draws the menu as one GUI window whose vertical position follows a SpringModel, and picks its
 * page by index: 0 main buttons, 1 records, 2 shop, 3 credits, 4 online leaderboard. Switch
 * restarts the spring and stores a trigger; Update runs that trigger once EndPosition falls below
 * 0, then restarts the spring to bring the window back. Start builds the shop, loads the
 * achievements XML into AchieveManager and sets up the achievement clipping area.
 */
using UnityEngine;
using System.Xml;

public class StartMenu : MonoBehaviour 
{
	private bool switching;
	private Shop shop;
	private Transform thisTransform;

	public GUITexture background;
	public Texture title;
	public Texture2D finished, unfinished;
	public TextAsset achievements;
	public GUIStyle achievementStyle;
	public ShopItem[] shopItems;
	public GUISkin skin;
	
	private SpringModel spring = new SpringModel(50f);
	
	/// <summary>
	/// Caches base.transform on first use; Unity's bool test refetches it if the cached object was
	/// destroyed.
	/// </summary>
	public new Transform transform
	{
		get
		{
			if (!thisTransform)
			{
				thisTransform = base.transform;
			}
			return thisTransform;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		spring.Start(0.6f, 0f, 0f);
		if (background)
		{
			background.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
		}
		
		shop = new Shop(this, shopItems);
		
		if (achievements)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(achievements.text);
			AchieveManager.Instance.Initialize(document);
		}
		
		achieveArea = new MouseClippingArea();
		achieveArea.Rect = new Rect(20, 20, Screen.width - 40, Screen.height - 40);
		achieveArea.InsideAreaFunction = AchieveList;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		// Only the records page draws the achievement area, so only that page updates it.
		if (index == 1)
		{
			achieveArea.Update();
		}
		spring.Update();
		if (switching)
		{
			// Below 0 the window is above the top edge, since OnGUI sets its y to height/11 minus
			// (1 - EndPosition) screen heights, so the stored trigger changes the page out of
			// view.
			if (spring.EndPosition < 0f)
			{
				spring.Start(0.6f, 0f, 0f);
				switching = false;
				if (switchTrigger != null)
				{
					switchTrigger();
				}
			}
		}
		else
		{
			// While idle, a spring moving back down from below 1 is stopped at 1, so the window
			// rests at height/11 instead of sliding back up.
			if (spring.EndPosition < 1f && spring.PresentSpeed < 0f)
			{
				spring.ForceStop(1f);
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	void OnGUI()
	{
		GUI.skin = skin;
		float windowWidth = Screen.width - 80;
		// With EndPosition 1 the top sits at height/11, e.g. 65 px on a 720 px screen; at 0 it is
		// a full screen height higher.
		GUI.Window(255, new Rect((Screen.width / 2 - windowWidth / 2), Screen.height / 11 - (1f - spring.EndPosition) * Screen.height, windowWidth, Screen.height - Screen.height / 10), Menu, string.Empty);
	}
	
	public delegate void SwitchTrigger();
	
	SwitchTrigger switchTrigger;
	
	/// <summary>
	/// A second click while switching replaces the pending trigger and restarts the spring.
	/// </summary>
	public void Switch(SwitchTrigger trigger)
	{
		switching = true;
		spring.Start(0f, 5f, 1f);
		switchTrigger = trigger;
	}
	
	public void Return()
	{
		index = 0;
	}
	
	void StartGame()
	{
		Application.LoadLevel("Scene");
	}
	
	int index;
	
	MouseClippingArea achieveArea;
	
	void Menu(int windowID)
	{
		switch (index)
		{
		case 0:
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// Below 640 px wide the title takes two thirds of the width, otherwise about 426.7 px;
			// above 1500 px it is width/1.8, e.g. 1066.7 on 1920.
			float titleWidth = Screen.width >= 640 ? 2048f * 0.20833333333333333333333333333333f : Screen.width / 1.5f;
			
			if (Screen.width > 1500)
			{
				titleWidth = Screen.width / 1.2f / 1.5f;
			}
			
			GUILayout.Label(new GUIContent(title), GUILayout.Width(titleWidth), GUILayout.Height(Screen.height / 5));
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			if (GUILayout.Button("Play", GUILayout.Height(Screen.height / 8)))
			{
				Switch(StartGame);
			}
			if (GUILayout.Button("Records", GUILayout.Height(Screen.height / 8)))
			{
				Switch(Achieve);
			}
			if (GUILayout.Button("Power Up!", GUILayout.Height(Screen.height / 8)))
			{
				Switch(OpenShop);
			}
			if (GUILayout.Button("About", GUILayout.Height(Screen.height / 8)))
			{
				Switch(About);
			}
			GUILayout.FlexibleSpace();
			break;
		case 1:
			Records();
			break;
		case 2:
			shop.OnGUI();
			break;
		case 3:
			Credits();
			break;
			
		case 4:
			GUILayout.FlexibleSpace();
			// GetLeaders nulls TopPlayers while setting GettingData, so this branch keeps the
			// foreach below from reading null.
			if (leaderboard.GettingData)
			{
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				GUILayout.Label("Waiting...");
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				GUILayout.FlexibleSpace();
			}
			else
			{
				foreach (Leaderboard.PlayerData player in Leaderboard.TopPlayers)
				{
					GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.Space(30f);
					GUILayout.Label(player.rank.ToString(), GUILayout.Width(40));
					GUILayout.FlexibleSpace();
					GUILayout.Label(player.name, GUILayout.Width(Screen.width / 3));
					GUILayout.FlexibleSpace();
					GUILayout.Label(player.record.ToString() + "km", GUILayout.Width(200));
					GUILayout.FlexibleSpace();
					GUILayout.EndHorizontal();
				}

				GUILayout.FlexibleSpace();
				GUILayout.BeginHorizontal();
				GUILayout.FlexibleSpace();
				if (GUILayout.Button("Prev.", GUILayout.Height(Screen.height / 8), GUILayout.Width(Screen.width / 2.5f)))
				{
					// Pages wrap between 0 and 9 at five entries each, covering ranks 1 to 50;
					// Prev from page 0 requests offset 45.
					pageNumber--;
					if (pageNumber < 0)
					{
						pageNumber = 9;
					}
					leaderboard.GetLeaders(pageNumber * 5, 5);
				}
				
				if (GUILayout.Button("Next", GUILayout.Height(Screen.height / 8), GUILayout.Width(Screen.width / 2.5f)))
				{
					pageNumber++;
					if (pageNumber > 9)
					{
						pageNumber = 0;
					}
					leaderboard.GetLeaders(pageNumber * 5, 5);
				}
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			
			if (GUILayout.Button("Return", GUILayout.Height(Screen.height / 8)))
			{
				// Return from the leaderboard goes back to the records page.
				Switch(Achieve);
			}
			GUILayout.Space(50f);
			break;
		}
	}
	
	void Records()
	{
		GUILayout.Space(50f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Both values come from PlayerPrefs and show 0 when the key is unset.
		GUILayout.Label("Max Distance:" + PlayerPrefs.GetInt("MaxDistance", 0) + " km");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Max Energy:" + PlayerPrefs.GetInt("MaxMoney", 0));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		achieveArea.OnGUI();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Leaderboard", GUILayout.Height(Screen.height / 8)))
		{
			Switch(ToLeaderboard);
		}
		if (GUILayout.Button("Return", GUILayout.Height(Screen.height / 8)))
		{
			Switch(Return);
		}
		GUILayout.Space(Screen.height / 12);
	}
	
	void AchieveList()
	{
		for (int i = 0; i < AchieveManager.Instance.Achieves.Length; i++)
		{
			GUILayout.BeginHorizontal();
			Achieve achieve = AchieveManager.Instance.Achieves[i];
			GUILayout.Box(achieve.finished ? finished : unfinished, achievementStyle);
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			GUILayout.Label(achieve.name);
			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}
	}
	
	void Credits()
	{
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Harbor Lane Games");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Ralretro");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Mina");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label("Chen Rui");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Return", GUILayout.Height(Screen.height / 8)))
		{
			Switch(Return);
		}
		GUILayout.FlexibleSpace();
	}
	
	public Leaderboard leaderboard;
	
	void ToLeaderboard()
	{
		// A new request starts only if none is in flight; the page switches to index 4 either way.
		if (leaderboard && !leaderboard.GettingData)
			leaderboard.GetLeaders(0, 5);
		
		index = 4;
	}
	
	void Achieve()
	{
		index = 1;
	}
	
	void OpenShop()
	{
		// The shop is re-initialised every time it is opened.
		shop.Initialize();
		index = 2;
	}
	
	void About()
	{
		index = 3;
	}
	

	public IAPItem[] IAPItems;
	
	/// <summary>
	/// Current leaderboard page, kept between 0 and 9 by the Prev and Next buttons.
	/// </summary>
	int pageNumber;
}
