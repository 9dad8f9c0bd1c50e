using UnityEngine;

/// <summary>
/// The curtain over the game level: Close slides its GUITexture up off the screen with a spring, as
/// StartMenu slides its window, then hides it.
/// </summary>
public class SpringBackground : MonoBehaviour
{
	private SpringModel spring = new SpringModel(50f);
	private bool closing;
	private Rect inset;
	
	public void Close()
	{
		inset = GetComponent<GUITexture>().pixelInset;
		spring.Start(0f, 5f, 1f);
		closing = true;
	}
	
	void Update()
	{
		if (!closing)
		{
			return;
		}
		spring.Update();
		// Each unit the spring falls below 1 lifts the texture a full screen height.
		GetComponent<GUITexture>().pixelInset = new Rect(inset.x, inset.y + (1f - spring.EndPosition) * Screen.height, inset.width, inset.height);
		if (spring.EndPosition < 0f)
		{
			closing = false;
			gameObject.SetActive(false);
		}
	}
}
