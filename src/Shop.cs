/// <summary>
/// Describes a purchasable job with its price, level, income, upgrade cost and growth, completion
/// time, power use, display texts and icon name. The constructor copies each argument into the
/// field of the same name, and print sums up a few fields on one line.
/// </summary>
[System.Serializable]
public struct Shop
{
    public string name;
    public int cost;
    public int level;
    public int income;
    public float upgradeCost;
    public float completionTime;
    public string displayName;
    public string describtion;
    public int upgradeCostIncrease;
    public string iconName;
    public int powerUsage;

    /// <summary>
    /// In the argument order, upgradeCostIncrease comes before displayName and the description,
    /// unlike the field order, so callers must follow this order.
    /// </summary>
    public Shop(string name, int cost, int level, int income, float upgradeCost, float completionTime, int upgradeCostIncrease, string displayName, string describtion, string iconName, int powerUsage)
    {

        this.name = name;
        this.cost = cost;
        this.level = level;
        this.income = income;
        this.upgradeCost = upgradeCost;
        this.completionTime = completionTime;
        this.displayName = displayName;
        this.describtion = describtion;
        this.upgradeCostIncrease = upgradeCostIncrease;
        this.iconName = iconName;
        this.powerUsage = powerUsage;
    }

    public string print(){
        // The summary leaves out upgradeCost, completionTime, the display texts and the icon.
        return "Name: " + name + " Cost: " + cost + " Level: " + level + " Income: " + income + " Power: " + powerUsage + " and some more variables...";
    }
}
