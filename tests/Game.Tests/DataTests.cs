/*
 * Checks the game's JSON and XML readers. JsonDocument keeps names, values and nested objects in
 * order and throws on a pair without a colon. AchieveManager builds its Achieve list from XML
 * attributes and marks as finished those whose ID is already a PlayerPrefs key.
 */
using System;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void JsonDocumentReadsNamesValuesAndNestedObjects()
	{
		JsonDocument document = new JsonDocument();
		document.Load("{\"name\":\"ralretro\",\"best\":{\"score\":\"42\",\"rank\":\"3\"},\"level\":\"7\"}");

		JsonNode[] nodes = document.RootNode.Childs.ToArray();
		Assert.Equal(new[] { "name", "best", "level" }, nodes.Select(n => n.Name));
		Assert.Equal("ralretro", nodes[0].Value);
		Assert.Equal("7", nodes[2].Value);
		Assert.Equal(new[] { "score:42", "rank:3" }, nodes[1].Childs.Select(n => n.Name + ":" + n.Value));
	}

	[Fact]
	public void JsonPairWithoutColonThrows()
	{
		// The bare "broken" entry has no colon; the test pins the exception type that surfaces.
		Assert.Throws<IndexOutOfRangeException>(() => new JsonDocument().Load("{\"name\":\"a\",\"broken\"}"));
	}

	static XmlDocument Xml(string text)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(text);
		return document;
	}

	[Fact]
	public void AchieveManagerReadsAchievementsAndMarksStoredOnesFinished()
	{
		// Starts the host before PlayerPrefs is written.
		new Play();
		// Only the key's presence matters: an empty value still marks "far" finished.
		PlayerPrefs.SetString("far", string.Empty);
		AchieveManager.Instance.Initialize(Xml("<A>"
			+ "<Achieve Name='Near' ID='near' Amount='5' Description='d' Type='Distance'/>"
			+ "<Achieve Name='Far' ID='far' Amount='50' Description='d' Type='TotalCoin'/></A>"));

		Achieve[] achieves = AchieveManager.Instance.Achieves;
		Assert.Equal(new[] { "Near", "Far" }, achieves.Select(a => a.name));
		Assert.Equal(new[] { 5, 50 }, achieves.Select(a => a.amount));
		Assert.Equal(Achieve.AchieveType.TotalCoin, achieves[1].type);
		Assert.Equal(new[] { false, true }, achieves.Select(a => a.finished));
	}

	[Fact]
	public void AchieveManagerThrowsOnAMissingAttribute()
	{
		// The Description attribute is missing here, and reading it ends in a
		// NullReferenceException.
		Assert.Throws<NullReferenceException>(() => AchieveManager.Instance.Initialize(Xml("<A><Achieve Name='x' ID='x' Amount='1' Type='Coin'/></A>")));
	}
}
