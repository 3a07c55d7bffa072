/// <summary>
/// Holds one event: a type, a description, a requirements text, an id and a reward. The two
/// constructors differ only in the reward they set, reward1 as a long or reward2 as a float. An int
/// argument picks the long constructor, because the conversion from int to long is the better
/// match.
/// </summary>
[System.Serializable]
public struct MyEvent
{
    public int type;
    public string describtion;
    public string requirements;
    public long reward1;
    public float reward2;
    public int id;

    public MyEvent(int type, string describtion, string requirements, long reward1, int id)
    {
        this.type = type;
        this.describtion = describtion;
        this.requirements = requirements;
        this.reward1 = reward1;
        this.id = id;
    }
    public MyEvent(int type, string describtion, string requirements, float reward2, int id)
    {
        this.type = type;
        this.describtion = describtion;
        this.requirements = requirements;
        this.reward2 = reward2;
        this.id = id;
    }
}
