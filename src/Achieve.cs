/*
 * Plain data record for one achievement: its kind, target amount, display text and whether it is
 * finished.
 */
using UnityEngine;

public struct Achieve
{
    public string id;
    public AchieveType type;
    public string name;
    public int amount;
    public string description;
    public bool finished;

    public enum AchieveType
    {
        Distance,
        TotalDistance,        
        Coin,
        TotalCoin,
        Enemy,
        TotalEnemy
    }
}
