/*
 * Each frame, passes finished requests' text, or an empty string on error, to their callbacks and
 * dequeues them; persists across scene loads.
 */
using UnityEngine;

public class NetworkMonitor : MonoBehaviour 
{
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
		for (int i = 0; i < Network.Requests.Count; i++)
		{
			Network.WWWRequest request = Network.Requests[i];
			if (request.www.isDone)
			{
				if (string.IsNullOrEmpty(request.www.error))
				{
					request.callback(request.www.text);
				}
				else
				{
					print(request.www.error);
					request.callback(string.Empty);
				}
				Network.Requests.RemoveAt(i);
				// Stepping i back keeps the item shifted into slot i from being skipped.
				i--;
			}
		}
	}
}
