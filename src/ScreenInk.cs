/*
 * Splats black ink blots over the screen. RandomInk(times) sets a counter and adds one large blot
 * near the centre. After 0.1 seconds, AddSmallDots scatters smaller blots around it and, while the
 * counter is above zero, starts the next large blot, so each burst chains through Invoke. Each
 * InkPoint grows, waits out its lifetime, then fades out. Update removes dead points and OnGUI
 * draws the rest with one circle texture, which is built in Start and destroyed with the
 * component.
 */
using System.Collections.Generic;
using UnityEngine;

public class InkPoint
{
	private float targetSize;

	private float presentSize;

	public Vector2 targetPosition;

	private float dieTime;

	private float presentA;

	public Texture2D texture;

	public bool Died { get; private set; }

	/// <summary>
	/// size is the final diameter in pixels, which the drawn size grows toward from 0.
	/// </summary>
	public InkPoint(Vector2 position, float size, float lifeTime)
	{
		targetPosition = position;
		targetSize = size;
		presentA = 1f;
		dieTime = Time.time + lifeTime;
	}

	private bool fading;

	public void Update()
	{
		if (fading)
		{
			presentA = Mathf.MoveTowards(presentA, 0f, 1.2f * Time.deltaTime);
			if (presentA <= 0f)
			{
				Died = true;
			}
		}
		else if (presentSize <= targetSize)
		{
			// A rate of targetSize / 0.4 per second reaches full size in about 0.4 seconds,
			// whatever the size.
			presentSize = Mathf.MoveTowards(presentSize, targetSize, targetSize / 0.4f * Time.deltaTime);
			// Fading begins only after the blot is fully grown and dieTime has passed; at 1.2 per
			// second it takes about 0.83 seconds.
			if (presentSize == targetSize && dieTime < Time.time)
			{
				fading = true;
			}
		}
	}

	public void OnGUI()
	{
		GUI.color = new Color(1f, 1f, 1f, presentA);
		if ((bool)texture)
		{
			GUI.DrawTexture(new Rect(targetPosition.x - presentSize / 2f, targetPosition.y - presentSize / 2f, presentSize, presentSize), texture);
		}
	}
}

public class ScreenInk : MonoBehaviour
{
	private List<InkPoint> inks = new List<InkPoint>();

	public static ScreenInk Instance { get; private set; }

	public Texture2D inkImage;

	private Vector2 lastCentre;

	private float lastRad;

	private int leftTimes;

	private void Start()
	{
		Instance = this;
		inkImage = new Texture2D(256, 256);
		for (int i = 0; i < 256; i++)
		{
			for (int j = 0; j < 256; j++)
			{
				// Pixels within 128 of the centre are opaque black and the rest are transparent,
				// which gives a filled disc.
				inkImage.SetPixel(i, j, ((new Vector2(i, j) - new Vector2(128f, 128f)).magnitude < 128f) ? Color.black : new Color(0f, 0f, 0f, 0f));
			}
		}
		inkImage.Apply();
	}

	private void OnDestroy()
	{
		if ((bool)inkImage)
		{
			UnityEngine.Object.Destroy(inkImage);
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			RandomInk(UnityEngine.Random.Range(3, 5));
		}
		for (int i = 0; i < inks.Count; i++)
		{
			inks[i].Update();
			if (inks[i].Died)
			{
				inks.RemoveAt(i);
				// Stepping i back keeps the element that shifted into slot i from being skipped.
				i--;
			}
		}
	}

	private void OnGUI()
	{
		foreach (InkPoint ink in inks)
		{
			ink.OnGUI();
		}
	}

	public void RandomInk(int times)
	{
		// Each RandomInk call decrements leftTimes, so times 3 produces three large blots.
		leftTimes = times;
		RandomInk();
	}

	public void RandomInk()
	{
		leftTimes--;
		// The centre is offset randomly by up to a third of the screen height.
		Vector2 vector = new Vector2(Screen.width / 2, Screen.height / 2) + UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(0, Screen.height / 3);
		lastRad = UnityEngine.Random.Range((float)Screen.height / 3.2f, (float)Screen.height / 2.2f);
		InkPoint inkPoint = new InkPoint(vector, lastRad, 3f);
		inkPoint.texture = inkImage;
		inks.Add(inkPoint);
		lastCentre = vector;
		Invoke("AddSmallDots", 0.1f);
	}

	private void AddSmallDots()
	{
		// Integer Random.Range excludes its maximum, so this gives 3 to 5 small blots.
		int num = UnityEngine.Random.Range(3, 6);
		for (int i = 0; i < num; i++)
		{
			Vector2 vector = UnityEngine.Random.insideUnitCircle * UnityEngine.Random.Range(lastRad * 0.6f, lastRad * 0.7f);
			InkPoint inkPoint = new InkPoint(lastCentre + vector, UnityEngine.Random.Range(lastRad * 0.5f, lastRad * 0.7f), UnityEngine.Random.Range(2f, 2.5f));
			inkPoint.texture = inkImage;
			inks.Add(inkPoint);
		}
		if (leftTimes > 0)
		{
			RandomInk();
		}
	}
}
