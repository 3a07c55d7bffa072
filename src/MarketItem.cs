/*
 * Serializable record of one market item: its name, current cost and how many the player owns.
 */
using UnityEngine;

[System.Serializable]
public struct MarketItem
{
    public string name;
    public long cost;
    public int amountOwned;

    public MarketItem(string name, long cost)
    {
        this.name = name;
        this.cost = cost;
    }
}
