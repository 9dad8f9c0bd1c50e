using UnityEngine;

/// <summary>
/// Draws what InsideAreaFunction draws, clipped to Rect; dragging with the mouse (a finger on a
/// phone) scrolls it.
/// </summary>
public class MouseClippingArea
{
	public delegate void AreaFunction();
	
	public Rect Rect;
	public AreaFunction InsideAreaFunction;
	
	private Vector2 scroll;
	private bool dragging;
	private float lastMouseY;
	
	public void Update()
	{
		Vector3 mouse = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			// The GUI counts y from the top of the screen, the mouse from the bottom.
			dragging = Rect.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
		}
		else if (dragging && Input.GetMouseButton(0))
		{
			// Dragging up moves the content up.
			scroll.y = Mathf.Max(0f, scroll.y + mouse.y - lastMouseY);
		}
		else
		{
			dragging = false;
		}
		lastMouseY = mouse.y;
	}
	
	public void OnGUI()
	{
		GUILayout.BeginArea(Rect);
		scroll = GUILayout.BeginScrollView(scroll);
		if (InsideAreaFunction != null)
		{
			InsideAreaFunction();
		}
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
}
