/*
 * Runs a timed market that shows four randomly drawn items with fresh random costs on the buttons,
 * which the player buys and sells against MainScript's money. Update counts the round timer down,
 * scaled by timerSpeed, and at zero draws a new round and refreshes the buttons. MarketItems holds
 * the lasting cost and owned count per name, while currentItems holds the copies drawn for this
 * round. Button actions find their entry in MarketItems by matching the name of the item drawn for
 * that button's position. Save and Load keep this state in PlayerPrefs; saving happens on quit on
 * Windows and on pause on Android.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MarketSimScript : MonoBehaviour
{
    /// <summary>
    /// Button i shows currentItems[i], so there can be at most four buttons.
    /// </summary>
    public GameObject[] Buttons;
    public List<MarketItem> MarketItems = new List<MarketItem>();
    public float changeTimer;
    public float timerSpeed = 1;
    public Image stopperFill;
    public int minCost;
    public int maxCost;

    public GameObject particleForChange;
    public GameObject marketPlane;
    public AudioClip flapDisplaySound;

    /// <summary>
    /// Seconds left in the current round, counting down toward zero.
    /// </summary>
    float helperTimer;
    /// <summary>
    /// Items drawn for the current round, one slot per button position.
    /// </summary>
    MarketItem[] currentItems = new MarketItem[4];

    /// <summary>
    /// The timerSpeed set at start, restored at each new round so a speed-up from SpeedUpTimer only
    /// lasts one round.
    /// </summary>
    float originalSpeed;
    // Use this for initialization
    public virtual void Start()
    {
        helperTimer = changeTimer;
        originalSpeed = timerSpeed;

        NextRoundOfItems();
        UpdateButtons();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (helperTimer > 0)
        {
            // A timerSpeed of 2 makes the round run out in half the real time.
            helperTimer -= Time.deltaTime * timerSpeed;
        }
        else
        {
            helperTimer = changeTimer;
            timerSpeed = originalSpeed;
            NextRoundOfItems();
            // Particles and the flap sound only play while the market panel's animator, on layer
            // 0, is in the "MarketOpen" state.
            if (marketPlane.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MarketOpen"))
                SpawnButtonParticle();
            UpdateButtons();
        }
        stopperFill.GetComponent<Image>().fillAmount = helperTimer / changeTimer;
        // Countdown label, for example 75.4 seconds left gives minutes 1 and seconds 15, shown as
        // "1:15".
        int minutes = Mathf.FloorToInt(helperTimer / 60F);
        int seconds = Mathf.FloorToInt(helperTimer - minutes * 60);
        string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
        stopperFill.transform.GetChild(0).GetComponent<Text>().text = niceTime;
    }
    public virtual void Save()
    {
        // Each item is stored under its own name as "name:cost:owned".
        foreach (MarketItem item in MarketItems)
            PlayerPrefs.SetString(item.name, item.name + ":" + item.cost + ":" + item.amountOwned);
        PlayerPrefs.SetFloat("HelperTimer", helperTimer);
    }
    public virtual void Load()
    {
        for (int i = 0; i < MarketItems.Count; i++)
        {
            MarketItem item = MarketItems[i];
            if (PlayerPrefs.HasKey(item.name))
            {
                MarketItem helper = new MarketItem();
                string[] savedValues = PlayerPrefs.GetString(item.name).Split(':');
                helper.name = savedValues[0];
                helper.cost = int.Parse(savedValues[1]);
                helper.amountOwned = int.Parse(savedValues[2]);
                MarketItems[i] = helper;
            }
        }
        if (PlayerPrefs.HasKey("HelperTimer"))
            helperTimer = PlayerPrefs.GetFloat("HelperTimer") - GetComponent<MainScript>().passedTime;
        UpdateButtons();
    }
    public virtual void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            if (GetComponent<MainScript>().save)
                Save();
    }
    public virtual void OnApplicationPause(bool paused)
    {
        if (Application.platform == RuntimePlatform.Android)
            if (GetComponent<MainScript>().save)
                if (paused)
                    Save();
    }
    public virtual bool MarketArrayContains(MarketItem[] array, MarketItem mI) {
        foreach (MarketItem item in array)
            if (mI.name == item.name)
                return true;
        return false;
    }
    /// <summary>
    /// Each new item must differ by name from every item still in currentItems, which includes last
    /// round's items in slots not yet overwritten, so MarketItems needs at least five distinct
    /// names or the while loop never ends.
    /// </summary>
    public virtual void NextRoundOfItems()
    {
        for (int i = 0; i < currentItems.Length; i ++) {
            int rand = UnityEngine.Random.Range(0, MarketItems.Count);
            MarketItem newItem = MarketItems[rand];
            while (MarketArrayContains(currentItems, newItem))
            {
                rand = UnityEngine.Random.Range(0, MarketItems.Count);
                newItem = MarketItems[rand];
            }
            // The int overload of Random.Range excludes its maximum, so the +1 makes maxCost
            // reachable; for example 10 and 20 give a cost from 10 to 20.
            newItem.cost = UnityEngine.Random.Range(minCost, maxCost + 1);    
            currentItems[i] = newItem;
            // The new cost is written back so buying and selling use this round's price.
            MarketItems[rand] = newItem;
        }
    }
	public virtual void UpdateButtons() {
		for (int i = 0; i < Buttons.Length; i ++)
		{
            Buttons[i].transform.FindChild("Text").gameObject.GetComponent<Text>().text = currentItems[i].name + "\n" + currentItems[i].cost + "$";
            int realIdx = FindItemInMainArray(Buttons[i]);
            Text content = Buttons[i].transform.FindChild("ItemCounter/Text").gameObject.GetComponent<Text>();
            MarketItem item = MarketItems[realIdx];
            content.text = item.amountOwned.ToString();
        }
    }
    public virtual void SpawnButtonParticle()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            GetComponent<AudioSource>().PlayOneShot(flapDisplaySound);
            Instantiate(particleForChange, Buttons[i].transform.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Returns the index of the button's current item in MarketItems; if the button isn't found it
    /// is treated as position 0, and if no name matches, the button position itself is returned.
    /// </summary>
    public virtual int FindItemInMainArray(GameObject button) {
        int btnIdx = 0;
        for (int i = 0; i < Buttons.Length; i ++)
            if (Buttons[i] == button)
            {
                btnIdx = i;
                break;
            }
        for (int i = 0; i < MarketItems.Count; i++)
            if (MarketItems[i].name.Equals(currentItems[btnIdx].name))
                return i;
        return btnIdx;
    }
    public virtual void BuyItem(GameObject button) {
		int realIdx = FindItemInMainArray(button);
		// Ownership only rises if MainScript.ComputeCorrectMoneySpending accepts the cost.
		if (gameObject.GetComponent<MainScript>().ComputeCorrectMoneySpending(MarketItems[realIdx].cost))
		{
            MarketItem item = MarketItems[realIdx];
            item.amountOwned++;
            MarketItems[realIdx] = item;
            GetComponent<AudioSource>().PlayOneShot(GetComponent<MainScript>().buySound);
            UpdateButtons();
		}
    }
    //Sell only one, not all ownded items of this kind
    public virtual void SellItem(GameObject button) {
        int realIdx = FindItemInMainArray(button);
        if (MarketItems[realIdx].amountOwned > 0) {
            gameObject.GetComponent<MainScript>().money += MarketItems[realIdx].cost;
            MarketItem item = MarketItems[realIdx];
            item.amountOwned--;
            MarketItems[realIdx] = item;
            UpdateButtons();
        }
    }
    public virtual void SellAllItem(GameObject button)
    {
        int realIdx = FindItemInMainArray(button);
        if (MarketItems[realIdx].amountOwned > 0)
        {
            // For example, 3 owned at a cost of 120 adds 360.
            gameObject.GetComponent<MainScript>().money += MarketItems[realIdx].amountOwned * MarketItems[realIdx].cost;
            MarketItem item = MarketItems[realIdx];
            item.amountOwned = 0;
            MarketItems[realIdx] = item;
            UpdateButtons();
        }
    }
    public virtual void SpeedUpTimer(int times)
    {
        if (GetComponent<MainScript>().adToken > 0)
        {
            GetComponent<MainScript>().adToken--;
            // Each call multiplies the speed again, so two calls with 2 run the round at four
            // times speed until Update resets it.
            this.timerSpeed *= times;
            GetComponent<AudioSource>().PlayOneShot(GetComponent<MainScript>().buySound);
        }
    }
}
