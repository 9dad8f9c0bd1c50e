/*
 * Integrates a one-dimensional spring. Update accelerates EndPosition toward originPosition in
 * proportion to k times the offset and skips frames longer than 0.1 seconds. Start sets the
 * initial state, and ForceStop pins the spring at rest.
 */
using UnityEngine;

public class SpringModel
{
	public float originPosition;

	public float k;

	public float speedScale = 1f;

	public float PresentSpeed { get; private set; }

	public float EndPosition { get; set; }

	public SpringModel(float kFactor)
	{
		k = kFactor;
	}

	public void Update()
	{
		if (!(Time.deltaTime > 0.1f))
		{
			PresentSpeed += (originPosition - EndPosition) * k * Time.deltaTime;
			EndPosition += PresentSpeed * Time.deltaTime * speedScale;
		}
	}

	public void Start(float origin, float startSpeed, float endPosition)
	{
		PresentSpeed = startSpeed;
		EndPosition = endPosition;
		originPosition = origin;
	}

	public void ForceStop(float end)
	{
		PresentSpeed = 0f;
		EndPosition = end;
		originPosition = end;
	}
}
