using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System;

/// <details>
/// <summary> Documentation of the MainScript class</summary>
/// <remarks> Contains functions and variables for the  Main script that interacts with all the other game components. It's mainly responsible for the shop GUI, buttons, save/load and general user interface.</remarks>
/// <returns> Returns nothing.</returns>
/// </details>
[System.Serializable]
public class MainScript: MonoBehaviour
{

	[Header("General")]
	[HideInInspector]
	public float passedTime; //Preferences

	public bool save = true; //checks if user wants to save when closing

	private List<Sprite> spritesList = new List<Sprite>();

	public bool sound; //do you want to mute?

	public bool debug; //debug mode used by developer

	public Statistics stats;

	public Text SettingsText;

	public string Credits; //save the credit footer string

	private int highestLevelReached = -1; //used to check which level user has reached to determine which areas are locked/unlocked

	public Sprite[] specialFrames; //Sprites for specal jobs

	public int freeFactoryReward; //add free factories

	public Font arialText;
	public bool useArial;

	public GameObject marketButton;

	public Sprite[] bigButtonSprites;

	public Slider volumeSlider;

	[Header("Tutorial")]
	public GameObject[] tutorialPanels;
	private bool[] tutorialSaves;

	[Header("Money and stuff")]
	public long money; //how much money you have

	[Tooltip("0 - money; 1 - spentMoney; 2 - tapIncreaseCost; 3 - maxFacIncreaseCost")]
	private long[] extraMoneyHolder = new long[4]; //how may extra times you've reached billions/trillions in order to compensate you compute the values in k format

	public long spentMoney; //how much money you have spent

	public Text[] moneyDisplay;

	public Text spentMoneyDisplay;
	private string moneyTextConversion;

	public AudioClip buySound;

	public long offlineMoney; //how much money you make when offline

	public int adToken;
	public Text tokenText;

	
	

	//power variables, used for 2nd type of economy
	[Header("Power")]
	public long power; //how much power you currently have
	private long capacity = 100L; // how much maximum power you can have
	
	private float tapPower = 1F; //how much power you can make at once
	public AudioClip powerSound;

	
	//enable button for power mode tap
	public GameObject switchButton; 

	//tap button for powe mode
	public GameObject powerTapButton; 
	public Image batteryFill; 

	//money tap variables
	[Header("Tap")]
	public float tapIncome = 1F; //How much money can i make out of tap?
	private float tapIncomeIncrease = 2F; //Tap effiency upgrade percentage
	private long tapIncreaseCost = 1000; //how much it costs to increase the effectiveness

	public GameObject tapParticle; //Button pops money out of it

	[Tooltip("0 = moneyTap, 1 = powerTap, 2 = capacity increase, 3 = market button")]
	public Text[] tapTexts; //The texts for tap, power and capacity respectively

	public AudioClip tapSound;

	//moneytap button - disable when in power mode
	public GameObject moneyTapButton; 

	
	[Header("Max Factories")]
	private int maxFactoryAtOnce = 10; // how many machines can you buy
	private long maxFacIncreaseCost = 10000; //how much it costs to increase max factories 
	public Button maxFacButton;
	private int maxFacAdd = 1;

	public Text maxFacDisplay;


	//Factory GUI
	[Header("Factory GUI")]
	public GameObject buttonTemplate;
	public RectTransform scrollView;
	[HideInInspector]
	public List<GameObject> buttons = new List<GameObject>();

	//Shops GUI
	[Header("Shop GUI")]
	public GameObject shopLevelTemplate;
	public GameObject shopButtonTemplate;

	public RectTransform shopScrollView;
	public GameObject shopMainPanel;
	public Color[] lockColors;

	[HideInInspector]
	public List<Shop> shopList = new List<Shop> ();

	public string shopConfigName;
	
	private List<long> levelReqs = new List<long>();
	private List<GameObject> locks = new List<GameObject>();

	private List<GameObject> allShopButtons = new List<GameObject>();


	//Events
	private List<MyEvent> eventList = new List<MyEvent> ();

	[Header("Event parameters")]
	public float eventProbability;
	public float eventTimer;
	private float lastEvent;

	[Tooltip("Event images like this: 0 - buying factory, 1 - question, 2 - event, 3 - last online")]
	public Sprite[] eventImages;

	/// <summary>
	/// Awake this instance. (Unity method)
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used internally</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void Awake ()
	{
        foreach (Sprite sprite in Resources.LoadAll("DynamicSprites", typeof(Sprite)))
        {
            spritesList.Add(sprite);
        }
        ReadConfigFile (shopConfigName);
		if (debug)
			Debug.Log ("Shop count: " + shopList.Count);
		tutorialSaves = new bool[tutorialPanels.Length];
		// Shop buttons are built before LoadPrefSaves so UnlockLevel(0) there finds locks and
		// buttons.
		foreach (Shop s in shopList) {
			AddShop (s);
		}
		//check what varaibles the playerprefs has and load them
		LoadPrefSaves ();

		GetComponent<MarketSimScript>().Load();

		stats.AssignVariables ();
		UnityAdsHelper.Initialize();
	}
	/// <summary>
	/// Start this instance. (Unity method)
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used internally</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void Start ()
	{
		if (PlayerPrefs.HasKey ("ButtonNames")) {
			// Names saved by Save are ':'-joined; AddNewJob adds one job per name, so duplicates
			// restore duplicates.
			string[] buttonNames = PlayerPrefs.GetString ("ButtonNames").Split (':');
			foreach (string buttonName in buttonNames) {
				AddNewJob (buttonName, false);
			}
		}

		// Level 10 unlocks the power tap and capacity upgrade; CheckLevelMilestone turns them back
		// on.
		if (highestLevelReached < 10) {
			switchButton.SetActive (false);
			tapTexts [1].transform.parent.gameObject.SetActive (false);
			tapTexts [2].transform.parent.gameObject.SetActive (false);
		}

		//Unlock levels that user has reached
		CheckLevelMilestone (highestLevelReached);


		// update the money FINALLY

		string offlineEarningDisplay = null;

		foreach (GameObject obj in buttons) {
			obj.GetComponent<JobScript> ().LoadVariables ();

			offlineEarningDisplay += obj.GetComponent<JobScript> ().OfflineMoneyCalc () + "\n";
		}

		// offlineMoney is filled by each job's OfflineMoneyCalc in the loop above and reset after
		// display.
		money += offlineMoney;

		//let the user know how much money they earned while they were away
		if (PlayerPrefs.HasKey ("LastOnlineDateString"))
			GetComponent<ModalWindow> ().Choice ("You were last online on " + PlayerPrefs.GetString ("LastOnlineDateString") + " and earned: " + offlineMoney + "$ . Jobs added: "+ offlineEarningDisplay,eventImages[3],Dummy); //waitForSeconds is no longer needed - this function will wait for user input

		stats.SetIncomePerSecond ();
		stats.SetLongestTimeOff ();

		offlineMoney = 0;

	}
	/// <returns>The capacity.</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Returns the current capacity variable</remarks>
	/// <returns>Capacity</returns>
	///</details>
	public virtual long GetCapacity ()
	{
		return capacity;
	}

	/// <summary>
	/// Gets the max fac.
	/// </summary>
	/// <returns>The max fac.</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to return how much maximum factories a user has unlocked</remarks>
	/// <returns>Max number of factories</returns>
	///</details>
	public virtual int GetMaxFac ()
	{
		return maxFactoryAtOnce;
	}

	public virtual int GetHighestLevel ()
	{
		// Stored level starts at -1 meaning none reached; callers get at least 1.
		return highestLevelReached < 1 ? 1 : highestLevelReached;
	}

	/// <summary>
	/// Loads the pref saves.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Loads the data stored in player prefs. Mainly used for load function.</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void LoadPrefSaves ()
	{
		// CheckDate runs before any value is loaded so passedTime is ready when Start asks jobs
		// for offline money.
		CheckDate ();

		if (PlayerPrefs.HasKey ("Money"))
			money = Convert.ToInt64 (PlayerPrefs.GetString ("Money"));

		if (PlayerPrefs.HasKey ("ExtraMoneyHolder"))
			extraMoneyHolder [0] = Convert.ToInt64 (PlayerPrefs.GetString ("ExtraMoneyHolder"));

		if (PlayerPrefs.HasKey ("SpentMoney"))
			spentMoney = Convert.ToInt64 (PlayerPrefs.GetString ("SpentMoney"));

		if (PlayerPrefs.HasKey ("ExtraSpentMoney"))
			extraMoneyHolder [1] = Convert.ToInt64 (PlayerPrefs.GetString ("ExtraSpentMoney"));

		if (PlayerPrefs.HasKey ("CurrentPower"))
			power = Convert.ToInt64 (PlayerPrefs.GetString ("CurrentPower"));

		if (PlayerPrefs.HasKey ("MaxPowerCapacity"))
			capacity = Convert.ToInt64 (PlayerPrefs.GetString ("MaxPowerCapacity"));

		if (PlayerPrefs.HasKey ("tapCost"))
			tapIncreaseCost = Convert.ToInt64 (PlayerPrefs.GetString ("tapCost"));

		if (PlayerPrefs.HasKey ("tapCost_Extra"))
			extraMoneyHolder [2] = Convert.ToInt64 (PlayerPrefs.GetString ("tapCost_Extra"));

		if (PlayerPrefs.HasKey ("tapIncome"))
			tapIncome = PlayerPrefs.GetFloat ("tapIncome");

		if (PlayerPrefs.HasKey ("tapPower"))
			tapPower = PlayerPrefs.GetFloat ("tapPower");

		if (PlayerPrefs.HasKey ("maxFacIncreaseCost"))
			maxFacIncreaseCost = Convert.ToInt64 (PlayerPrefs.GetString ("maxFacIncreaseCost"));

		if (PlayerPrefs.HasKey ("maxFacIncreaseCost_Extra"))
			extraMoneyHolder [3] = Convert.ToInt64 (PlayerPrefs.GetString ("maxFacIncreaseCost_Extra"));

		if (PlayerPrefs.HasKey ("maxFacAtOnce"))
			maxFactoryAtOnce = PlayerPrefs.GetInt ("maxFacAtOnce");

		if (PlayerPrefs.HasKey ("highestLevelReached"))
			highestLevelReached = PlayerPrefs.GetInt ("highestLevelReached");

		if (PlayerPrefs.HasKey ("Tokens"))
			adToken = PlayerPrefs.GetInt ("Tokens");

		for (int i=0; i < tutorialSaves.Length; i++) {
			if (PlayerPrefs.HasKey ("TutorialSaves" + i))
				tutorialSaves [i] = PlayerPrefsX.GetBool("TutorialSaves" + i);
		}

		if (PlayerPrefs.HasKey ("Volume")) {
			GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Volume");
			volumeSlider.value = PlayerPrefs.GetFloat ("Volume");
		}


		//Update respective texts
		tapTexts [0].text = "Increase tap efficiency\nNext upgrade costs: " + tapIncreaseCost + "$";
		tapTexts [1].text = tapTexts [0].text;


		// Capacity price shown is capacity squared with no extra units, matching what
		// IncreaseCapacity charges.
		tapTexts [2].text = "Increase capacity\nNext upgrade costs: " + ConvertMoneyDisplay (Convert.ToInt64 (Mathf.Pow (capacity, 2F)), 0) + "$";


		//upgrade max factories button
		maxFacButton.transform.FindChild ("Text").GetComponent<Text> ().text = "Increase your max factories by: " + maxFacAdd + ". \nUpgrade cost: " + ConvertMoneyDisplay(maxFacIncreaseCost , extraMoneyHolder[3])+ "$";

		//Unlock first level
		UnlockLevel (0);

	}

	//called every game frame used to update some variables
	/// <summary>
	/// Update this instance.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>This is a general update function. It is used to update key variables every game frame so the user sees up to date information, as well as check if it has reached specatular level milestones to enable new features. There's also a simple function to count how much money I made overall, as that's not a native feature and can't be exploited by changing playerprefs. </remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void Update ()
	{

		moneyTextConversion = ConvertMoneyDisplay (money, extraMoneyHolder [0]);

		foreach(Text display in moneyDisplay) {
			display.text = moneyTextConversion + "$";
		}

		spentMoneyDisplay.text = "Money spent: " + ConvertMoneyDisplay (spentMoney, extraMoneyHolder [1]) + "$";

		maxFacDisplay.text = "Max factories: " + maxFactoryAtOnce;

		//check for level management 
		for (int i2=1; i2<levelReqs.Count; i2++) {
			if (spentMoney >= levelReqs [i2]) {
				UnlockLevel (i2);
			}
		}

		//prevent negative money
		if (money < 0)
			money = 0;

		//Display crossing billion/trillion/etc for money
		if (money >= (long)1e18) {
			extraMoneyHolder [0]++;
			money -= (long)1e18;
		}

		if (spentMoney >= (long)1e18) {
			extraMoneyHolder [1]++;
			spentMoney -= (long)1e18;
		}
		if (tapIncreaseCost >= (long)1e18){
			extraMoneyHolder[2]++;
			tapIncreaseCost -= (long)1e18;
		}
		//Let's try it? We slug it out
		if (Time.time - lastEvent >= eventTimer) {
			TryEvent ();
			lastEvent = Time.time;
			if (save)
				Save ();
		}

		// Through float this loses precision and overflows long once extraMoneyHolder[0] is large.
		stats.SetMostMoney ((long)(money + extraMoneyHolder [0] * Mathf.Pow (10, 18)));
		stats.SetPowerIncome ();

		//Power Display
		if (power > capacity)
			power = capacity;

		if (power < 0)
			power = 0;


		// Capacity starts at 100 and only grows, so the division never meets zero unless a saved
		// value is zero.
		batteryFill.fillAmount = (power * 1F / (capacity * 1F));


		//Show percentage
		batteryFill.transform.FindChild ("Text").gameObject.GetComponent<Text> ().text = ((power * 1F / (capacity * 1F)) * 100) + "%";
		tokenText.text = adToken.ToString ();


		// A new coroutine starts every frame; the one-second wait lets several start before
		// tutorialSaves[1] is set.
		StartCoroutine (Tutorial ());


	}

	/// <summary>
	/// Mute this instance.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Toggles mute</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void Mute ()
	{ //toggle music button
		sound = !sound;
	}

	public virtual void UseArial(){
		Text[] textObjects = FindObjectsOfType (typeof(Text)) as Text[];
		foreach (Text textobj in textObjects) {
			textobj.font = arialText;
		}

		useArial = true;
	}

	public virtual IEnumerator Tutorial(){
		if (tutorialSaves [0] == false) {
			tutorialPanels [0].SetActive (true);
			tutorialSaves [0] = true;
		}
		if (tutorialSaves [1] == false && money >= 10) {
			StartCoroutine (this.GetComponent<UIAnimationHelper> ().MainAreaButtonAnimation ());
			yield return new WaitForSeconds (1);

			tutorialPanels [1].SetActive (true);
			tutorialSaves [1] = true;
		}else if(tutorialSaves[1]){
			if(moneyTapButton.activeSelf)
				StartCoroutine (this.GetComponent<UIAnimationHelper> ().MainAreaButtonAnimation ());
		}

		if (tutorialSaves [2] == false && highestLevelReached >= 10) {
			tutorialPanels [2].SetActive (true);
			tutorialSaves [2] = true;
		}

		if (tutorialSaves[3] == false && highestLevelReached == 0) {
			tutorialPanels[3].SetActive (true);
			tutorialSaves [3] = true;
		}

		if (tutorialSaves [4] == false && buttons.Count == maxFactoryAtOnce) {
			tutorialPanels [4].SetActive (true);
			tutorialSaves [4] = true;

		}
	}

	/// <summary>
	/// Computes the correct money spending.
	/// </summary>
	/// <returns>The correct money spending.</returns>
	/// <param name="spent">Spent.</param>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to computer correct spending operation. Needed as sometimes I use extra -extra- money holder if main money holder is less 10^18. :(</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual bool ComputeCorrectMoneySpending(long spent, long extraSpent = 0){
		// Returns false only when fewer than extraSpent 10^18 units are held, or money is short and
		// there is no further unit to borrow; a negative spent always takes the else branch and adds
		// money, which is how type 1 events pay out.
		if (extraMoneyHolder [0] < extraSpent)
			return false;
		if (spent > money) {
			if (extraMoneyHolder [0] > extraSpent) {
				// The borrow takes one 10^18 unit from extraMoneyHolder[0] and leaves money at 10^18
				// minus the shortfall, e.g. money 5, spent 20 gives money 10^18 - 15.
				long moneyHold = spent - money;
				money = (long)1e18 - moneyHold;
				extraMoneyHolder [0]--;
			} else {
				return false;
			}
		} else {
			if(debug)
				Debug.Log("Substract: "+spent+ " from: "+ money + " money, as such we get: " + (money - spent));
			money = money - spent;
		}
		extraMoneyHolder [0] -= extraSpent;

		return true;
	}

	//adds power //you can also remove it -> POWER IS REPRESENTED BY INT
	/// <summary>
	/// Adds the power.
	/// </summary>
	/// <returns>No returns></returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Adds or removes power as needed in its parameters</remarks>
	/// <param name="power">Power.</param>
	/// <returns>No return</returns>
	///</details>
	public virtual void AddPower (long power)
	{

		// A change that would leave power below zero is dropped whole; one past capacity fills it.
		if ((this.power + power) >= 0)
			this.power = Math.Min (this.power + power, capacity);
	}

	//Increases capacity
	/// <summary>
	/// Increases the capacity.
	/// </summary>
	/// <returns>No returns></returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Uses the computecorrect spending function to spend money increases capacity function  then adds to spend money  and place what the next upgrade will cost</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void IncreaseCapacity ()
	{
		

		// The price is capacity squared before the raise, e.g. 100 costs 10000.
		if(ComputeCorrectMoneySpending(Convert.ToInt64(Mathf.Pow (capacity, 2F)))){
		spentMoney += Convert.ToInt64 (Mathf.Pow (capacity, 2F));
		capacity += 100;

			tapTexts [2].text = "Increase capacity\nNext upgrade costs: " + ConvertMoneyDisplay (Convert.ToInt64 (Mathf.Pow (capacity, 2F)), 0) + "$";

		}
	}


	//tap power //used by the tap button on screen
	/// <summary>
	/// Taps the power.
	/// </summary>
	/// <returns>No returns></returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to manage what should happen when you tap on the power button</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void TapPower ()
	{
		AddPower (Mathf.RoundToInt (tapPower));

		if (powerSound != null && sound)
			gameObject.GetComponent<AudioSource> ().PlayOneShot (powerSound);
	}

	/// <summary>
	/// Taps the income.
	/// </summary>
	/// <returns>No returns></returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to manage what should happen when you tap for income</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void TapIncome ()
	{
		//do you actually gain money? also it can never really be zero, default is 1
		money += Mathf.RoundToInt (tapIncome);

		Instantiate (tapParticle, GameObject.Find ("TapButton").transform.position, Quaternion.identity);

		if (sound && tapSound != null)
			gameObject.GetComponent<AudioSource> ().PlayOneShot (tapSound);

	}

	//type 0 tap, type 1 power tap
	//increase tap income or tap power
	//calculations to increase future cost will happen here as well
	/// <summary>
	/// Increases the tap.
	/// </summary>
	/// <returns>No returns></returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to determine which type of increases are happening so we can upgrade accordingly</remarks>
	/// <param name="type">Type.</param>
	/// <returns>No return</returns>
	///</details>
	public virtual void IncreaseTap (int type)
	{
		// The price is tapIncreaseCost plus extraMoneyHolder[2] units of 10^18.
		if (ComputeCorrectMoneySpending (tapIncreaseCost, extraMoneyHolder [2])) {

			
			switch (type) {
			case 0:
					//adds to income per tap
					//Gets faster with rising level
				tapIncome += (2*GetHighestLevel());
				break;
			case 1:
					//adds to income per power tap
				tapPower += (tapPower / 100) * tapIncomeIncrease;
				break;
			}
				spentMoney += tapIncreaseCost;
				// The next cost is the old cost plus itself plus twice the new tapIncome, e.g.
				// cost 1000 and tapIncome 3 give 2006; it is shared by the money and power tap
				// upgrades, so both labels show it.
				tapIncreaseCost += Convert.ToInt64(tapIncome*2 + tapIncreaseCost);
			Debug.Log(tapIncreaseCost / 100 * tapIncomeIncrease);
			tapTexts [0].text = "Increase tap efficiency\nNext upgrade costs: " + ConvertMoneyDisplay(tapIncreaseCost, extraMoneyHolder[2]) + "$";
			tapTexts [1].text = tapTexts [0].text;
		}
	}

	//increase max factories
	/// <summary>
	/// Increases the max factories.
	/// </summary>
	/// <returns>No returns></returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used for upgrade button calculations of how much more factory slots. Also takes care of increasing upgrade cost.</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void IncreaseMaxFactories ()
	{
		if (ComputeCorrectMoneySpending(Convert.ToInt64((maxFacIncreaseCost + extraMoneyHolder[3]*Mathf.Pow(10,18))))) {
			maxFactoryAtOnce += maxFacAdd;
			spentMoney += maxFacIncreaseCost;
			// The max factory price doubles each purchase, e.g. 10000, 20000, 40000.
			maxFacIncreaseCost *= 2;
			maxFacButton.transform.FindChild ("Text").GetComponent<Text> ().text = "Increase your max factories by: " + maxFacAdd + ". \nUpgrade cost: " + ConvertMoneyDisplay(maxFacIncreaseCost , extraMoneyHolder[3])+ "$";


		}
	}

	//Switch from tap interface to power interface and respective buttons
	/// <summary>
	/// Switchs the tap.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Mode switcher method</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void SwitchTap ()
	{
		//deactivate money tap and activate power tap
		if (moneyTapButton.activeSelf) {
			moneyTapButton.SetActive (false);
			powerTapButton.SetActive (true);
		} else {
			moneyTapButton.SetActive (true);
			powerTapButton.SetActive (false);
		}
	}

	//Make level sections available (for avoiding clutter)
	/// <summary>
	/// Unlocks the level.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Use to unlock levels. The game automatically places jobs into the respective levels</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void UnlockLevel (int n)
	{
		//stops the "new shop areas" from unlocking if highest is < 10
		bool condition = false;
		// Levels above 10 stay locked until level 10 is reached, even if spending qualifies; level
		// 10 itself is not held back.
		if (n > 10 && highestLevelReached < 10) {
			condition = true;
		}
		if (!condition) {
			// allShopButtons shares shopList's order because Awake adds shops in that order, so
			// index i matches.
			locks [n].SetActive (false);
			for (int i = 0; i < shopList.Count; i++) {
				if (shopList [i].level == n) {
					allShopButtons [i].SetActive (true);
				}
			}
		}
	}

	//makes a job with the prices selected on the shop menu
	/// <summary>
	/// Adds the new job.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Generates new clickable objects and assigns variables accordingly</remarks>
	/// <param name="jobName">Job name.</param>
	/// <param name="newlyBought">If set to <c>true</c> newly bought.</param>
	/// <returns>No return</returns>
	///</details>
	public virtual void AddNewJob (string jobName, bool newlyBought)
	{
		foreach (Shop s in shopList) {
			if (s.name == jobName) {
				GameObject newObj = (GameObject)Instantiate (buttonTemplate, Vector3.zero, Quaternion.identity);
				JobScript script = newObj.GetComponent<JobScript> ();
				newObj.transform.SetParent (scrollView, false);
				script.jobName = s.name;
				script.income = s.income;
				script.upgradeCost = s.upgradeCost;
				script.completionTime = s.completionTime;
				script.upgradeIncreaseRate = s.upgradeCostIncrease;
				script.powerCost = s.powerUsage;

				if (s.powerUsage > 0)
					newObj.GetComponent<Image> ().sprite = specialFrames [1];

				if (newlyBought)
					script.newlyBought = true;

				if (debug)
					Debug.Log (jobName + ": " + script.newlyBought);
				
				//Send a sprite to job object if it exists
				if (s.iconName != string.Empty) {
					foreach (Sprite sprite in spritesList) {
						if (sprite.name == s.iconName) {
							script.mySprite = sprite;
						}
					}
				}

				script.LoadVariables ();

				buttons.Add (newObj);

				if (debug)
					Debug.Log ("Added factory");

			}
		}
			

	}

	//Deletes a factory button with the given name (used by ads)
	/// <summary>
	/// Deletes the factory.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Deletes a factory by name. Used by rewarded video.</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void DeleteFactory (string name)
	{
		var n = 0;
		// After RemoveAt the next item shifts into index n, so n advances only past a kept item.
		while (n < buttons.Count) {
			if (name == buttons [n].GetComponent<JobScript> ().jobName) {
				GameObject.Destroy (buttons [n]);
				buttons.RemoveAt (n);
			} else
				n++;
		}
	}

	//save the current local  date on machine in player prefs
	/// <summary>
	/// Saves the date.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Saves current date</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void SaveDate ()
	{
		// Every month counts as 30 days, so the difference across a month end is off by the real
		// month length; the int holds seconds since year 0 and is near its upper bound for current
		// years.
		int fakeseconds = ((((System.DateTime.Now.Year * 12 + System.DateTime.Now.Month) * 30 + System.DateTime.Now.Day) * 24 + System.DateTime.Now.Hour) * 60 + System.DateTime.Now.Minute) * 60 + System.DateTime.Now.Second;
		PlayerPrefs.SetInt ("LastOnlineDate", fakeseconds);

		string stringDate = System.DateTime.Now.ToString ();
		PlayerPrefs.SetString ("LastOnlineDateString", stringDate);
	}

	//General save and game close function		
	/// <summary>
	/// Raises the application quit event.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Saves when application quits on the Windows player or editor</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void OnApplicationQuit ()
	{
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			if (save)
				Save ();

			//http://answers.unity3d.com/questions/330519/make-a-script-execute-when-a-game-is-quit.html
			//http://docs.unity3d.com/ScriptReference/Application.platform.html
		}


	}

	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to save on Android as normal saving on quit doesn't really work.</remarks>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	/// <returns>No return</returns>
	///</details>
	public virtual void OnApplicationPause (bool pause)
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (save && pause == true) {
				Save ();
			} else if (pause == false) {
				LoadPrefSaves (); //load data that's required for later
				string offlineEarningDisplay = null;
				foreach (GameObject obj in buttons) {
					obj.GetComponent<JobScript> ().LoadVariables ();

					offlineEarningDisplay += obj.GetComponent<JobScript> ().OfflineMoneyCalc () + "\n";
				}
				GetComponent<MarketSimScript>().Load();
				money += offlineMoney;

				//let the user know how much money they earned while they were away
				if (PlayerPrefs.HasKey ("LastOnlineDateString"))
					GetComponent<ModalWindow> ().Choice ("You were last online on " + PlayerPrefs.GetString ("LastOnlineDateString") + " and earned: " + offlineMoney + "$ .\n" + offlineEarningDisplay,eventImages[2],Dummy); //waitForSeconds is no longer needed - this function will wait for user input

				offlineMoney = 0;
			}
		}
	}

	/// <summary>
	/// Save this instance.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Saves most variables of the game to prefs</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void Save ()
	{
		
		//Also save the date at which the game was saved
		SaveDate ();

		//Main money variables
		PlayerPrefs.SetString ("Money", money.ToString  ());
		PlayerPrefs.SetString ("ExtraMoneyHolder", extraMoneyHolder [0].ToString ());

		//save job names as split string eg. "job1:job2:job3:job4"
		//this will used to create previously bought jobs
	if (buttons.Count > 0) {
		string buttonNames = null;
		foreach (GameObject factoryItems in buttons) {
			if (factoryItems != null) {
				buttonNames += factoryItems.GetComponent<JobScript> ().jobName + ":";
				factoryItems.GetComponent<JobScript> ().Save ();
			}
		}
		//remove the last delimiter
		buttonNames = buttonNames.Substring (0, buttonNames.Length - 1);

		//save this string
		PlayerPrefs.SetString ("ButtonNames", buttonNames);
	} else
		PlayerPrefs.DeleteKey ("ButtonNames");

		PlayerPrefs.SetString ("SpentMoney", spentMoney.ToString ());
		PlayerPrefs.SetString ("ExtraSpentMoney", extraMoneyHolder[1].ToString ());

		PlayerPrefs.SetString ("CurrentPower", power.ToString ());
		PlayerPrefs.SetString ("MaxPowerCapacity", capacity.ToString ());

		PlayerPrefs.SetString ("tapCost", tapIncreaseCost.ToString());
		PlayerPrefs.SetString ("tapCost_Extra", extraMoneyHolder[2].ToString());

		PlayerPrefs.SetFloat ("tapIncome", tapIncome);
		PlayerPrefs.SetFloat ("tapPower", tapPower);

		PlayerPrefs.SetString ("maxFacIncreaseCost", maxFacIncreaseCost.ToString ());
		PlayerPrefs.SetString ("maxFacIncreaseCost_Extra", extraMoneyHolder[3].ToString ());
		PlayerPrefs.SetInt ("maxFacAtOnce", maxFactoryAtOnce);
		PlayerPrefs.SetInt ("highestLevelReached", highestLevelReached);

		PlayerPrefs.SetInt ("Tokens", adToken);

		for (int i=0; i < tutorialSaves.Length; i++) {
			PlayerPrefsX.SetBool ("TutorialSaves" + i, tutorialSaves [i]);
		}

		//Save which jobs are locked and should be shown
		foreach (GameObject eachButton in allShopButtons) {
			PlayerPrefs.SetInt (eachButton.name + "shop", eachButton.GetComponent<Button> ().interactable ? 1 : 0);
		}

		//Save volume
		PlayerPrefs.SetFloat ("Volume", GetComponent<AudioSource> ().volume);


		stats.Save ();

	}

	/// <summary>
	/// Checks the date.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used to check passed time so that offline money can be calculated</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void CheckDate ()
	{
		//get the saved date from the player prefs - this time should already be in seconds
		//compare with today's date in seconds and produce difference (note this system will fail is some really odd date happen)

		if (PlayerPrefs.HasKey ("LastOnlineDate")) {
			int fakeseconds = ((((System.DateTime.Now.Year * 12 + System.DateTime.Now.Month) * 30 + System.DateTime.Now.Day) * 24 + System.DateTime.Now.Hour) * 60 + System.DateTime.Now.Minute) * 60 + System.DateTime.Now.Second;

			int prefLastTime = PlayerPrefs.GetInt ("LastOnlineDate");

			//time away in seconds.
			passedTime = fakeseconds - prefLastTime;

			if (debug)
				Debug.Log ("Passed Time: " + passedTime);
		}
	}

	//show yes/no for deletion

	/// <summary>
	/// Asks the delete saves.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Gives a warning that this action is irreversible</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void AskDeleteSaves ()
	{
		GetComponent<ModalWindow> ().Choice ("Are you sure, you want to delete all saves? This can't be undone at a later date. (You might have to restart the game for a full reset)",eventImages[1], DeleteSaves, Dummy);
	}

	/// <summary>
	/// Deletes the saves.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Deletes current saves</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void DeleteSaves ()
	{
		//Interacts with "Yes" button on ModalWindow - for deletion
		PlayerPrefs.DeleteAll ();

		//reset variables
		money = 0;
		extraMoneyHolder [0] = 0;
		extraMoneyHolder [1] = 0;
		spentMoney = 0;
		power = 0;
		capacity = 100;
		tapIncome = 1;
		tapPower = 1;
		save = false;
	}

	/// <summary>
	/// Reads the config file.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Simple config file reader</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void ReadConfigFile (string fileName)
	{
		try {
			TextAsset textAsset = (TextAsset)Resources.Load (fileName);

			string[] lines = textAsset.text.Split ('\n');

			int place = 0;

			if (lines != null) {
				foreach (var line in lines) {
					// Any line with '/' is skipped as a comment, so data values cannot contain
					// '/'; each line with '#' advances the section: level requirements, shops,
					// events, market items.
					if (line.Contains ("/") || line.Equals (string.Empty)) {
						continue;
					}

					if (line.Contains ("#")) {
						place++;
					} else {
						string[] stringSection = line.Split (':');
						if (place == 0) {
							foreach (var requirement in stringSection) {
								// Each value on a requirement line is appended, so the list index
								// is the level number.
								levelReqs.Add (Convert.ToInt64 (requirement));
							}
						} else if (place == 1) {
							Shop s = new Shop ();
							if (debug)
								Debug.Log ("Shop added with entry length: " + stringSection.Length + " from line: " + line);
							if (stringSection.Length > 0)
								s.name = stringSection [0];

							if (stringSection.Length > 1)
								s.cost = int.Parse (stringSection [1]);
							if (stringSection.Length > 2)
								s.level = int.Parse (stringSection [2]);
							if (stringSection.Length > 3)
								s.income = int.Parse (stringSection [3]);
							if (stringSection.Length > 4)
								s.upgradeCost = float.Parse (stringSection [4]);
							if (stringSection.Length > 5)
								s.completionTime = float.Parse (stringSection [5]);
							if (stringSection.Length > 6)
								s.upgradeCostIncrease = int.Parse (stringSection [6]);
							if (stringSection.Length > 7)
								s.displayName = stringSection [7];
							if (stringSection.Length > 8)
								s.describtion = stringSection [8];
							if (stringSection.Length > 9)
								s.iconName = stringSection [9];

							if (stringSection.Length > 10)
								s.powerUsage = int.Parse (stringSection [10]);

							if (debug)
								Debug.Log ("Shop from file: " + s.print ());

							shopList.Add (s);
						} else if (place == 2) {
							if (stringSection [0] == "1")
								eventList.Add (new MyEvent (int.Parse (stringSection [0]), stringSection [1], stringSection [2], Convert.ToInt64 (stringSection [3]), int.Parse (stringSection [4])));
							else if (stringSection [0] == "2") {
								eventList.Add (new MyEvent (int.Parse (stringSection [0]), stringSection [1], stringSection [2], float.Parse (stringSection [3]), int.Parse (stringSection [4])));
							}
						} else if (place == 3) {
							GetComponent<MarketSimScript> ().MarketItems.Add (new MarketItem (stringSection [0], Convert.ToInt64 (stringSection [1])));
						}
					}
				}
			}
		} catch (System.Exception e) {
			Debug.Log (e.Message);
		}
	}

	/// <summary>
	/// Presses the shop.
	/// </summary>
	/// <returns>No return</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Handle what happens when when pressed in the shop </remarks>
	/// <param name="shopSelf">Shop self.</param>
	///</details>
	public virtual void PressShop (GameObject shopSelf)
	{
		//if the max factories have reached, then don't allow buying (as of 0.1 alpha - used for debugging)
		foreach (Shop n in shopList) {
			if (shopSelf.name == n.name) {
				if (buttons.Count < maxFactoryAtOnce) {

					if (spentMoney >= levelReqs [n.level]) {
						if (freeFactoryReward > 0 || ComputeCorrectMoneySpending(n.cost)) {

							//add only if its not a battery or market 
							if (!n.name.Equals ("Battery") && !n.name.Equals("Stock Market")) {
								// Battery and Stock Market are bought but never become job
								// buttons.
								AddNewJob (n.name, true);
							}
								
							CheckLevelMilestone (n.level);

							// A free reward is used before money; the free purchase skips the
							// price and spentMoney.
							if (freeFactoryReward <= 0) 
							{
								spentMoney += n.cost;
							} else 
							{
							freeFactoryReward--;
							}
							shopSelf.GetComponent<shopButtonScript>().bought = true;
							GetComponent<ModalWindow> ().Choice (n.describtion,eventImages[0],Dummy);


							if(buySound != null && sound)
								gameObject.GetComponent<AudioSource>().PlayOneShot(buySound);
							if(useArial)
								UseArial();
						}
					}
				} else {
					GetComponent<ModalWindow> ().Choice ("You have reached the max amount of factories, which is: " + maxFactoryAtOnce + " .\nTo increase this, buy an upgrade under the Generic tab of the Shop!",eventImages[2],Dummy);
				}
			}
		}

	}

	//Differnet levels are indexed in Shop to differenet variables in the list
	//This checks if a player reached a milestone and sets up the next level as required

	/// <summary>
	/// Checks the level milestone.
	/// </summary>
	/// <returns>No return</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>The different machines and items in the shop are assigned with a level i.e  computers are level 0, stocks are level 10.This method unlock levels when the right threshholds is achieved</remarks>
	/// <param name="level">Level.</param>
	///</details>
	public virtual void CheckLevelMilestone (int level)
	{
		if (highestLevelReached < level)
			highestLevelReached = level;
		if (highestLevelReached >= 10) {
			switchButton.SetActive (true);
			tapTexts [1].transform.parent.gameObject.SetActive (true);
			tapTexts [2].transform.parent.gameObject.SetActive (true);
			moneyTapButton.GetComponent<Image> ().sprite = bigButtonSprites [0];
		}

		if (highestLevelReached >= 20) {
			// Color takes 0 to 1 values; these inputs are above the range.
			marketButton.GetComponent<Image> ().color = new Color(255,255,255,255);
			tapTexts [3].gameObject.SetActive (false);
			marketButton.GetComponent<Button>().interactable = true;
			moneyTapButton.GetComponent<Image>().sprite = bigButtonSprites[1];
		}
	}

	//add shop buttons

	/// <summary>
	/// Adds the shop.
	/// </summary>
	/// <returns>No return</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Reads the config file and added them to shopList. This reads the list and spawns the shop buttons in their respective tabs.</remarks>
	/// <param name="s">S.</param>
	///</details>
	public virtual void AddShop (Shop s)
	{
		//if there's no level, create it
		if (GameObject.Find ("Level" + s.level) == null) {
			GameObject newLevelTab = (GameObject)Instantiate (shopLevelTemplate, Vector3.zero, Quaternion.identity);

			newLevelTab.name = "Level" + s.level;
			newLevelTab.transform.SetParent (shopScrollView, false);

			newLevelTab.transform.FindChild ("LevelDisplay").GetComponent<Text> ().text = "Level - " + s.level;

			if (s.level >=10)
				newLevelTab.transform.FindChild ("Lock/Panel").GetComponent<Image>().color = lockColors[0];

			locks.Add (newLevelTab.transform.FindChild ("Lock").gameObject);

			if (levelReqs.Count > s.level)
				newLevelTab.transform.FindChild ("Lock/Panel/Text").GetComponent<Text> ().text = "Spend: " + ConvertMoneyDisplay(levelReqs [s.level],0) + "$ to unlock";
		}

		//instantiate a new shop object and parent it to the respective level tab
		GameObject newShop = (GameObject)Instantiate (shopButtonTemplate, Vector3.zero, Quaternion.identity);

		if (s.name.Equals ("Battery") || s.name.Equals("Stock Market"))
			newShop.GetComponent<Image> ().sprite = specialFrames [0];

		if (s.powerUsage > 0)
			newShop.GetComponent<Image> ().sprite = specialFrames [1];

		// AddShop relies on levels coming in order so locks[s.level] matches the tab created for
		// that level; the tab found by name must already exist.
		newShop.transform.SetParent (GameObject.Find ("Level" + s.level).transform, false);

		newShop.transform.FindChild ("Text").GetComponent<Text> ().text = s.displayName + "\n Costs: " + s.cost;

		//if power saver type, then display power usage
		if (s.powerUsage < 0)
			newShop.transform.FindChild ("Text").GetComponent<Text> ().text = newShop.transform.FindChild ("Text").GetComponent<Text> ().text + "\nPower usage: " + (s.powerUsage * -1);
		
		//Send a sprite to shop object if it exists
		if (s.iconName != string.Empty) {
			foreach (Sprite sprite in spritesList) {
				if (sprite.name == s.iconName) {
					newShop.transform.FindChild ("Image").GetComponent<Image> ().sprite = sprite;
				}
			}
		}

		newShop.name = s.name;
		newShop.GetComponent<shopButtonScript> ().LoadVariables ();
		newShop.GetComponent<shopButtonScript> ().CheckSold ();

		allShopButtons.Add (newShop);
		//if level [] is false, then hide it
		if (locks [s.level].activeSelf)
			newShop.SetActive (false); //lets hide it if the level is not unlocked!
		


	}

	//I am using two or three "set" variables to move appropriate values in case we reach higher boundaries
	//i.e when we surpass billions, set a variable corresponding to that. when we surpass trilions set another varaiable etc.
	//Parameter 2 saves everything as the first parameter allows only till max 10^^18 due to the max long
	/// <summary>
	/// Converts the money display.
	/// </summary>
	/// <returns>No return</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>There is a max number of digits I can process. This function takes care of so that users don't see all the zeroes filling up and running out of space. It also handles for when you reach higher units such as trillion, millions etc</remarks>
	/// <param name="money">Money.</param>
	/// <param name="extraMoneyHolder">Extra money holder.</param>
	///</details>
	public virtual string ConvertMoneyDisplay (long money, long extraMoneyHolder)
	{
		string moneyText = money.ToString ();

		// Below 10^18 the value is scaled by its largest unit; from the extra counter each unit is
		// 10^18, so 1000 units read as sextillion.
		if (extraMoneyHolder == 0) {
			//if it represents millions - converts it into representative, we'll show it with two decimal places e.g 10.50
			if (money >= Mathf.Pow (10, 6)) { //1million
				moneyText = (money / 1e6f).ToString ("n2") + "M";
			}
			if (money >= Mathf.Pow (10, 9)) { //1billion
				moneyText = (money / Mathf.Pow (10, 9)).ToString ("n2") + "B";
			}

			if (money >= Mathf.Pow (10, 12)) { //1Trillion
				moneyText = (money / Mathf.Pow (10, 12)).ToString ("n2") + "Tr";
			}
			if (money >= Mathf.Pow (10, 15)) { //1quadrillion
 
				moneyText = (money / Mathf.Pow (10, 15)).ToString ("n2") + " Quadrillion";
			}

		} else {
			//When its quintillion
			moneyText = extraMoneyHolder + "  Quintillion";

			//When its sextillion
			if (extraMoneyHolder >= 1000) {
				// Integer division drops the fraction before formatting, e.g. 1500 shows 1.00
				// Sextillion.
				moneyText = (extraMoneyHolder / 1000).ToString ("n2") + " Sextillion";
			}
			//When its septillion - 10^^24
			if (extraMoneyHolder >= Mathf.Pow (10, 6)) { 
				moneyText = (extraMoneyHolder / 1000000).ToString ("n2") + " Septillion";
			}
			//When its Octillion - 10^^27
			if (extraMoneyHolder >= Mathf.Pow (10, 9)) {
				moneyText = (extraMoneyHolder / Mathf.Pow (10, 9)).ToString ("n2") + " Octillion";
			}
			//When its Nonillion - 10^^30
			if (extraMoneyHolder >= Mathf.Pow (10, 12)) { 
				moneyText = (extraMoneyHolder / Mathf.Pow (10, 12)).ToString ("n2") + " Nonillion";
			}
			//When its Decillion - 10^^33
			if (extraMoneyHolder >= Mathf.Pow (10, 15)) {
				moneyText = (extraMoneyHolder / Mathf.Pow (10, 15)).ToString ("n2") + " Decillion";
			}
			//When its Uncdecillion - 10^^36
			if (extraMoneyHolder >= Mathf.Pow (10, 18)) {
				moneyText = (extraMoneyHolder / Mathf.Pow (10, 18)).ToString ("n2") + " Undecillion";
			}

		}

		return moneyText;
	}

	/// <summary>
	/// Tries the event.
	/// </summary>
	/// <returns>No return</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>This function processes the question, event system. Using randomization, there's a probability that either a question or an event will show up.
	/// These are balanced using the config file (see wiki for what each variable is)
	/// The event has two types: 1 - objective based/ question based. although they look the same, they will need different skill sets. 
	/// 2- Completion time of specific job increasing.
	/// From there on the events are still very similar. Each event is "skippable" by pressing no. </remarks>
	///</details>
	public virtual void TryEvent ()
	{
		float randomChance = UnityEngine.Random.Range (0f, 100f);

		if (randomChance <= eventProbability) {

			if(debug)
				Debug.Log("This is an event");

			MyEvent e = eventList [UnityEngine.Random.Range (0, eventList.Count)];

			string[] allrequirements = new string[1];

			allrequirements [0] = e.requirements;

			if (e.requirements.Contains (";")) {
				allrequirements = e.requirements.Split (';');
			}

			var availableJobScripts = new List<JobScript> ();

			foreach (string holder in allrequirements) {
				//get the correct JobObjects the user has right now
				foreach (GameObject obj in buttons) {
					if (obj.GetComponent<JobScript> ().jobName == holder) {
						availableJobScripts.Add (obj.GetComponent<JobScript> ());
					}
				}
			}

			// Every required job must be owned at least once, however many copies of each there are.
			if (Array.TrueForAll (allrequirements, r => availableJobScripts.Exists (j => j.jobName == r))) {

				if(debug)
					Debug.Log ("Requirements met of the event");

				if (e.type == 1) {
					//big money random thing
					GetComponent<ModalWindow> ().Choice (e.describtion + "\nAdded " + (-1 * e.reward1) + " extra money!",eventImages[2],Dummy);
					if(debug)
						Debug.Log("Add "+(-e.reward1) + " to money.");
					// reward1 is passed as a spend, so a negative reward1 adds money; the message
					// shows it negated for that reason.
					ComputeCorrectMoneySpending (e.reward1);//note you have to safeguard, if they select yes before money gets taken away

				} else if (e.type == 2 && !PlayerPrefs.HasKey ("event" + e.id)) {
					string jobs = null;

					
					foreach (JobScript j in availableJobScripts) {

						if(debug)
							Debug.Log("Increased "+ j.jobName+"'s completion time by: "+ e.reward2+" . So it is "+ (j.completionTime * e.reward2) + " instead of "+ j.completionTime +" .");

					
						// Completion time is multiplied, so reward2 above 1 slows the job.
						j.completionTime = j.completionTime * e.reward2; //note here that it will be slow for a while, then it will update again after a save, thus completion time changes until user closes the game / changes job views
						jobs += j.jobName + ", ";

						PlayerPrefs.SetInt ("event" + e.id, 0);
					}

					// Assumes at least one job matched; the requirement count check above
					// guarantees that only when the requirement list is non-empty.
					jobs = jobs.Substring (0, jobs.Length - 2);
					GetComponent<ModalWindow> ().Choice (e.describtion + "\nProduction time increased by "+ (e.reward2 * 100)+ "% for the following jobs: "+ jobs,eventImages[2],Dummy);

				} 
					
				
			}

		}

	}


	//Stat displayer

	/// <summary>
	/// Shows the stats.
	/// </summary>
	/// <returns>No return</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Displays user stats in the settings page</remarks>
	///</details>
	public virtual void ShowStats(){
		SettingsText.text = stats.print ();
	}

	/// <summary>
	/// Dummy this instance.
	/// </summary>
	/// <returns>No returns</returns>
	///  <details>
	///<summary>Documentation</summary>
	///<remarks>Used as dummy function for modal window button callback</remarks>
	/// <returns>No return</returns>
	///</details>
	public virtual void Dummy(){
		
	}
}
