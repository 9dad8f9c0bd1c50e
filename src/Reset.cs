/*
 * Tracks run distance and draws the HUD. Update adds the car's PresentSpeed to the static length
 * each frame and saves the total in PlayerPrefs, or enables the game-over menu once the car is
 * gone; Escape loads scene 0. OnGUI draws lives and coins as digit textures and a four-digit
 * rolling distance counter. OnDestroy zeroes the static length and coin count, so the next scene
 * starts fresh.
 */
using UnityEngine;

public class Reset : MonoBehaviour
{
	public PlayerCar car;

	public GameOverMenu menu;

	public Texture2D[] figures;

	public Texture2D carIcon;

	public Texture2D energyIcon;

	public Texture2D distanceFigures;

	public Texture2D distanceBackground;

	public Texture2D distancePanel;

	public Texture2D distanceColor;

	private float lastZ;

	public static float length;

	/// <summary>
	/// Counts whole blocks of 50 units, so a length of 1234 gives 24. Way compares this value
	/// against each trap's startFrom.
	/// </summary>
	public static int Length => (int)length / 50;

	public static float DisplayLength => length / 50f;

	private int lastGenerate;

	public GUITexture background;

	public GUISkin skin;

	private int savedLength;

	public GUIStyle barStyle;

	public GUIStyle figureStyle;

	public GUIStyle carStyle;

	public GUIStyle energyIconStyle;

	public GUIStyle energyBackground;

	private void OnDestroy()
	{
		Coin.Collect = 0;
		length = 0f;
	}

	private void Start()
	{
		// savedLength is read only once, so each later write stores the earlier total plus this
		// run's Length rather than adding to itself every frame.
		savedLength = PlayerPrefs.GetInt("TotalLength", 0);
		if ((bool)background)
		{
			background.gameObject.SetActive(true);
			background.pixelInset = new Rect((float)(-Screen.width / 2), (float)(-Screen.height / 2), Screen.width, Screen.height);
			if ((bool)background.GetComponent<SpringBackground>())
			{
				background.GetComponent<SpringBackground>().Close();
			}
		}
		length = 0f;
	}

	private void Update()
	{
		if ((bool)car)
		{
			length += car.PresentSpeed * Time.deltaTime;
			int value = savedLength + Length;
			PlayerPrefs.SetInt("TotalLength", value);
		}
		else if ((bool)menu)
		{
			menu.enabled = true;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	private void OnGUI()
	{
		if (!car)
		{
			return;
		}
		GUI.skin = skin;
		GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, 130f), barStyle);
		GUILayout.BeginHorizontal();
		GUI.Box(new Rect(0f, 10f, 80f, 80f), carIcon, carStyle);
		string text = PlayerCar.Instance.Hp.ToString();
		// Each decimal digit picks the figures texture of the same value, so Hp 12 shows
		// figures[1] then figures[2].
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			int index = int.Parse(c.ToString());
			GUILayout.Box(figures[index], figureStyle);
		}
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal(energyBackground);
		GUILayout.Box(energyIcon, energyIconStyle);
		text = Coin.Collect.ToString();
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		for (int j = 0; j < text.Length; j++)
		{
			int index2 = int.Parse(text[j].ToString());
			GUILayout.Box(figures[index2], figureStyle, GUILayout.Height(40f), GUILayout.Width(40f));
		}
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUI.DrawTexture(new Rect(Screen.width / 2 - 120, 15f, 180f, 70f), distancePanel);
		GUI.DrawTexture(new Rect(Screen.width / 2 - 115, 20f, 170f, 60f), distanceColor);
		for (int k = 0; k < 4; k++)
		{
			// Takes digit k from the thousands down, keeping the fraction. For example,
			// DisplayLength 123.4 at k=1 gives 1.234, so the counter scrolls smoothly between
			// figures.
			float num = DisplayLength / Mathf.Pow(10f, 3 - k) % 10f;
			// The strip has 11 rows, each 1/11 high. The row starts at 1 - (num+1)/11, so num 0
			// shows the top row and fractional values show a point between rows.
			GUI.DrawTextureWithTexCoords(new Rect(Screen.width / 2 - 106 + 40 * k, 25f, 35f, 50f), distanceFigures, new Rect(0f, 1f - 0.09090909f * (num + 1f), 1f, 0.09090909f));
		}
		GUI.DrawTexture(new Rect(Screen.width / 2 - 115, 20f, 170f, 60f), distanceBackground);
	}
}
