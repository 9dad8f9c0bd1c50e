/*
 * Holds one shared array of achievements, built from an XML document whose root children each
 * carry Name, ID, Amount, Description and Type attributes. An achievement counts as finished when
 * PlayerPrefs already has a key equal to its id. Until Initialize runs, Instance returns an empty
 * array.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class AchieveManager
{
	static AchieveManager instance;
	
	public static AchieveManager Instance{
		get{
			if(instance == null){
				instance = new AchieveManager();
				instance.Achieves = new Achieve[0];
			}
			return instance;
		}
	}
	
	public Achieve[] Achieves{
		get;
		private set;
	}
	
	public void Initialize(XmlDocument document)
	{
		List<Achieve> list = new List<Achieve>();
		foreach(XmlNode node in document.DocumentElement.ChildNodes)
		{
			Achieve a;
			a = new Achieve();
			
			a.name = node.Attributes["Name"].InnerText;
			a.id = node.Attributes["ID"].InnerText;
			// A non-numeric Amount or a Type that names no AchieveType throws here, and Achieves
			// is then left as it was.
			a.amount = int.Parse(node.Attributes["Amount"].InnerText);
			a.description = node.Attributes["Description"].InnerText;
			a.type = (Achieve.AchieveType) System.Enum.Parse(typeof(Achieve.AchieveType), node.Attributes["Type"].InnerText);
			
			list.Add(a);
		}
		Achieves = list.ToArray();
		
		for(int i=0;i<Achieves.Length;i++)
		{
			if(PlayerPrefs.HasKey(Achieves[i].id)){
				Achieves[i].finished = true;
			}
		}
	}
	
	//最大距離記録
	public void SetNewDistanceRecord(int distance) {
		PlayerPrefs.SetInt("MaxDistance", distance);
	}

	//最大エネルギー記録
	public void SetNewEnergyRecord(int Energy) {
		PlayerPrefs.SetInt("MaxMoney", Energy);
	}
	
}
