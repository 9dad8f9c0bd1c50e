/*
 * Builds an unnamed root node whose children JsonNode.GetNode parses from index 1 onward.
 */
using UnityEngine;
using System.Collections.Generic;

public class JsonDocument
{
	public JsonNode RootNode
	{
		get;
		private set;
	}
	
	public void Load(string json)
	{
		RootNode = new JsonNode();
		int index;
		RootNode.Childs = new List<JsonNode>(JsonNode.GetNode(json, 1, out index));
	}
}
