/*
 * Talks to a web leaderboard through Network. GetLeaders requests an XML page, and RefreshLeaders,
 * called back from NetworkMonitor, fills the static TopPlayers; SendData submits a score.
 * GettingData is set true on each GetLeaders or SendData request and false in their callbacks, so
 * a menu can show a wait state. TopPlayers is null while a leaderboard request is pending and an
 * empty array after an empty or failed reply. A debug OnGUI panel triggers the requests by hand.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;

public class Leaderboard : MonoBehaviour 
{
	public class PlayerData
	{
		public string name;
		public int record;
		public int rank;
	}
	
	const string privateUrl = "http://dreamlo.com/lb/YOUR_PRIVATE_CODE/";
	const string publicUrl = "http://dreamlo.com/lb/YOUR_PUBLIC_CODE/";
	
	string name = "ralretro";
	string distance = "0";
	
	public bool debug;
	
	public static PlayerData[] TopPlayers
	{
		get;
		private set;
	}
	
	public static PlayerData[] LocalRankings
	{
		get;
		private set;
	}
	
	void Start()
	{
		Network.Initialize();
		// Static arrays outlive this component, so they are only created while still null.
		if (TopPlayers == null)
		{
			TopPlayers = new PlayerData[0];
		}
		
		if (LocalRankings == null)
		{
			LocalRankings = new PlayerData[0];
		}
	}
	
	public bool GettingData
	{
		get;
		private set;
	}
	
	int leaderStartFrom;
	
	public void GetLeaders(int startFrom = 0, int amount = 5)
	{
		leaderStartFrom = startFrom;
		TopPlayers = null;
		GettingData = true;
		// Time.time is appended as a last path segment, so repeated requests use different URLs;
		// leaderStartFrom is kept for RefreshLeaders to number ranks.
		Network.BeginGetHttpContent(publicUrl + "xml" + "/" + leaderStartFrom + "/" + amount + "/" + Time.time, RefreshLeaders);
	}
	
	public void SendData(int distance, string name)
	{
		GettingData = true;
		// The device identifier is joined to the name with '|'; RefreshLeaders splits on '|' to
		// show only the name part.
		name = name + "|" + SystemInfo.deviceUniqueIdentifier;
		Network.BeginGetHttpContent(privateUrl + "add" + "/" + name + "/" + distance, SendDataCallback);
	}
	
	public void SendDataCallback(string result)
	{
		GettingData = false;
		
	}
	
	void RefreshLeaders(string xml)
	{
		GettingData = false;
		if (string.IsNullOrEmpty(xml))
		{
			TopPlayers = new PlayerData[0];
			return;
		}
		
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.XmlResolver = null;
		XDocument document= XDocument.Load(XmlReader.Create(new StringReader(xml), settings));
		List<XElement> elements = new List<XElement>(document.Element("dreamlo").Element("leaderboard").Elements());
		TopPlayers = new PlayerData[elements.Count];
		for (int i = 0; i < elements.Count; i++)
		{
			TopPlayers[i] = new PlayerData();
			// Ranks are 1-based from the requested offset: with startFrom 5 the first entry gets
			// rank 6.
			TopPlayers[i].rank = i + 1 + leaderStartFrom;
			TopPlayers[i].name = elements[i].Element("name").Value.Split('|')[0];
			// int.Parse throws on a non-numeric score, leaving the rest of TopPlayers null.
			TopPlayers[i].record = int.Parse(elements[i].Element("score").Value);
		}
	}
	
	void RefreshLocals(string xml)
	{
		print(xml);
	}
	
	public void GetLocals(string name)
	{
		name = name + "|" + SystemInfo.deviceUniqueIdentifier;
		Network.BeginGetHttpContent(publicUrl + "xml-get" + "/" + name + "/" + 10, RefreshLocals);
	}
	
	Vector2 scroll;
	
	void OnGUI()
	{
		if (!debug)
		{
			return;
		}
		
		// GetLeaders sets TopPlayers to null, so nothing is drawn until the reply arrives.
		if (TopPlayers == null)
		{
			return;
		}
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUI.skin.box);
		scroll = GUILayout.BeginScrollView(scroll);
		foreach (PlayerData player in TopPlayers)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(player.rank.ToString());
			GUILayout.Label(player.name);
			GUILayout.Label(player.record.ToString());
			GUILayout.EndHorizontal();
		}
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		GUILayout.BeginVertical(GUI.skin.box);
		foreach (PlayerData player in LocalRankings)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(player.rank.ToString());
			GUILayout.Label(player.name);
			GUILayout.Label(player.record.ToString());
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 100, 200, 200));
		if (GUILayout.Button("Clear"))
		{
		}
		if (GUILayout.Button("Leaders"))
		{
			GetLeaders(0, 300);
		}
		if (GUILayout.Button("Locals"))
		{
			GetLocals(name);
		}
		name = GUILayout.TextField(name, GUILayout.Width(150));
		GUILayout.BeginHorizontal();
		distance = GUILayout.TextField(distance, GUILayout.Width(100));
		if (GUILayout.Button("Send"))
		{
			// int.Parse throws if the distance field does not hold a whole number.
			SendData(int.Parse(distance), name);
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
