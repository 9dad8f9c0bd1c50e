/*
 * Keeps a list of the achievements that were not finished at start. Each frame it checks each one
 * against the current run's length or coin count, or against the totals stored in PlayerPrefs. A
 * reached achievement is saved under its id, removed from the list, and its name is shown for
 * three seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchieveChecker : MonoBehaviour
{
	List<Achieve> leftArchieves = new List<Achieve>();
	
	Achieve finishedAchieve;
	float finishedShownUntil;
	
	void Start()
	{
		foreach(Achieve a in AchieveManager.Instance.Achieves)
		{
			if(!a.finished){
				leftArchieves.Add(a);
			}
		}
	}
	
	void Update()
	{
		
		// Removing an entry and stepping i back by one keeps the loop from skipping the entry that
		// slides into the freed slot.
		for(int i=0;i<leftArchieves.Count;i++)
		{
			Achieve cur =leftArchieves[i];
			switch(cur.type)
			{
			case Achieve.AchieveType.Distance:
				// Distance is shown as length divided by 50, so an amount of 100 needs 5000 length.
				if(Reset.length/50f >= leftArchieves[i].amount){
					ReachAchieve(leftArchieves[i]);
					leftArchieves.RemoveAt(i);
					i-=1;
				}
				break;
			case Achieve.AchieveType.TotalDistance:
				int totalDistance = PlayerPrefs.GetInt("TotalLength",0);
				if(totalDistance >=leftArchieves[i].amount)
				{
					ReachAchieve(leftArchieves[i]);
					leftArchieves.RemoveAt(i);
					i-=1;
				}
				break;
				
			case Achieve.AchieveType.Coin:
				if(Coin.Collect >= leftArchieves[i].amount){
					ReachAchieve(leftArchieves[i]);
					leftArchieves.RemoveAt(i);
					i-=1;
				}
				break;
				
			case Achieve.AchieveType.TotalCoin:
				int totalCoins = PlayerPrefs.GetInt("TotalMoney",0);
				if(totalCoins >= leftArchieves[i].amount)
				{
					ReachAchieve(leftArchieves[i]);
					leftArchieves.RemoveAt(i);
					i-=1;
				}
				break;
				
			// Enemy achievements have no check here, so they stay in the list and are never
			// reached.
			case Achieve.AchieveType.Enemy:
				break;
			}
		}	
	}
	
	void ReachAchieve(Achieve a){
		// Only the key's presence matters, because AchieveManager.Initialize marks an achievement
		// finished when PlayerPrefs has its id.
		PlayerPrefs.SetString(a.id,string.Empty);
		finishedAchieve = a;
		finishedShownUntil = Time.time + 3;
	}
	
	// Shows the reached achievement for 3 seconds, as CarGenerator shows its warning.
	void OnGUI()
	{
		if(finishedShownUntil > Time.time)
		{
			GUI.Box(new Rect(Screen.width/2 - 150, Screen.height - 150, 300, 100), "Achievement: " + finishedAchieve.name);
		}
	}
}
