/*
 * Queues WWW requests with their callbacks in a static list that the NetworkMonitor component,
 * created by Initialize, polls every frame. The Begin methods only start a request and enqueue it,
 * so callbacks fire only once Initialize has run.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Network
{
	private static GameObject monitor;
	private static List<WWWRequest> requests = new List<WWWRequest>();
	
	public static void Initialize()
	{
		// Unity's bool test on objects also treats a destroyed monitor as missing, so it is
		// recreated.
		if (!monitor)
		{
			monitor = new GameObject("Network Monitor", typeof(NetworkMonitor));
		}
	}
	
	public static List<WWWRequest> Requests
	{
		get
		{
			return requests;
		}
	}
	
	public delegate void RequestCallback(string result);
	
	public struct WWWRequest
	{
		public WWW www;
		public RequestCallback callback;
	}
	
	
	public static void BeginGetHttpContent(string url, RequestCallback callback)
	{
		WWWRequest request = new WWWRequest();
		request.callback = callback;
		request.www = new WWW(url);
		requests.Add(request);
	}
	
	public static void BeginPostHttpContent(string url, WWWForm form, RequestCallback callback)
	{
		WWWRequest request = new WWWRequest();
		request.callback = callback;
		request.www = new WWW(url, form);
		requests.Add(request);
	}
}
