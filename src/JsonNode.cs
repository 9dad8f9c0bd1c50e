/*
 * Holds a tree of name/value nodes parsed from JSON text in one forward scan. The array GetNode
 * collects characters into a pair until ',' or the closing '}', and recurses on '{' so a nested
 * object becomes the Childs of a node that later takes the preceding pair as its name.
 */
using UnityEngine;
using System.Collections.Generic;

public class JsonNode 
{
	public string Name
	{
		get;
		set;
	}
	
	public string Value
	{
		get;
		set;
	}
	
	public List<JsonNode> Childs
	{
		get;
		set;
	}
	
	public static JsonNode[] GetNode(string text, int start, out int end)
	{
		char ch = text[start];
		end = start + 1;
		string statement = string.Empty + ch;
		List<JsonNode> nodes = new List<JsonNode>();
		JsonNode last = null;
		while (ch != '}' && text.Length > end)
		{
			ch = text[end++];
			if (ch == '{')
			{
				last = new JsonNode();
				nodes.Add(last);
				// end is passed back out, so this scan resumes just after the nested object's '}'.
				last.Childs = new List<JsonNode>(GetNode(text, end, out end));
			}
			else if (ch == ',')
			{
				// A nested object just added takes the pair before its ',' as its name.
				if (last == null || last.Name != null)
				{
					last = new JsonNode();
					nodes.Add(last);
				}
				string[] parts = statement.Split(':');
				last.Name = parts[0].Trim().Trim('"');
				last.Value = parts[1].Trim().Trim('"');
				statement = string.Empty;
			}
			else if (ch != '}')
			{
				statement += ch;
			}
		}
		// The final pair ends at '}' rather than ',', so it is stored here; for {"a":1} this gives
		// one node named a with value 1.
		string[] elements = statement.Split(':');
		if (last == null || last.Name != null)
		{
			last = new JsonNode();
			nodes.Add(last);
		}
		last.Name = elements[0].Trim().Trim('"');
		last.Value = elements[1].Trim().Trim('"');
		return nodes.ToArray();
	}
	
	static JsonNode GetNode(string text)
	{
		JsonNode node = new JsonNode();
		string[] elements = text.Split(':');
		node.Name = elements[0].Trim('"');
		node.Value = elements[1].Trim('"');
		return node;
	}
}
