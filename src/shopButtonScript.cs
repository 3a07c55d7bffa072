/*
 * A shop button that keeps its interactable and bought flags in PlayerPrefs under keys built from
 * the object's name. LoadVariables must run before the other methods, because it finds the Sell
 * child and the main camera's MainScript and ModalWindow that they use. Pressing an unbought
 * button hands it to MainScript. Pressing a bought one asks for confirmation and then sells it,
 * refunding the shop cost plus the matching job's income.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class shopButtonScript : MonoBehaviour
{
	public bool bought = false;
	public GameObject sellSprite;
	public Sprite soldSprite;
	private MainScript mainScript;
	private ModalWindow modalWindow;
	public virtual void LoadVariables()
	{
		// The flags are stored as ints, with 1 for true and 0 for false.
		if (PlayerPrefs.HasKey(this.name + "shop")) { GetComponent<Button>().interactable = PlayerPrefs.GetInt(this.name + "shop") != 0; }
		if (PlayerPrefs.HasKey(this.name + "shop_bought")) { bought = PlayerPrefs.GetInt(this.name + "shop_bought") != 0; }
		sellSprite = transform.FindChild("Sell").gameObject;
		mainScript = Camera.main.GetComponent<MainScript>();
		modalWindow = Camera.main.GetComponent<ModalWindow>();
		Debug.Log("Called awake on shop button with interactable: " + (PlayerPrefs.GetInt(this.name + "shop") != 0) + " and bought: " + (PlayerPrefs.GetInt(this.name + "shop_bought") != 0));
	}
	public virtual void CheckSold()
	{
		if (bought) {
			sellSprite.SetActive(true);
			GetComponent<Image>().color = new Color32(255, 120, 17, 255);		
		}
	}
	public virtual void Press()
	{
		if (!bought) {
            mainScript.PressShop(gameObject);
            // CheckSold runs straight after the purchase call, so the sold look appears as soon as
            // bought becomes true.
            CheckSold();
			Debug.Log(this.name + " sent the message");
		} else {modalWindow.Choice("Are you sure you want to sell " + this.name + " ?\nYou won't be able to buy it again!", SellFactory, Dummy);}
		if(mainScript.save)Save();
	}
	public virtual void OnApplicationQuit()
	{
		// Quitting saves only on Windows, while Android saves on pause instead.
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor){if(mainScript.save) Save(); }
		if(mainScript.debug) Debug.Log("Saved to: " + this.name + "shop " + GetComponent<Button>().interactable);	
	}
	public virtual void OnApplicationPause()
	{
		if(Application.platform == RuntimePlatform.Android && mainScript.save)Save();
	}
	public virtual void Save()
	{
		PlayerPrefs.SetInt(this.name + "shop", GetComponent<Button>().interactable ? 1 : 0);
		PlayerPrefs.SetInt(this.name + "shop_bought", bought ? 1 : 0);
		Debug.Log("Saved with interactable: " + GetComponent<Button>().interactable + " and bought: " + bought);
	}
	public virtual void SellFactory() {
		int cost = 0;
		foreach(Shop s in mainScript.shopList) {
			// The last shop entry with this name sets the cost, which stays 0 if none matches.
			if (s.name == this.name) cost = s.cost;
		}
		// The income of each job with this name is added and truncated to int, so a cost of 100
		// with income 25.7 gives 125.
		foreach (GameObject job in mainScript.buttons) { if (this.name == job.GetComponent<JobScript>().jobName) cost = (int)(cost + job.GetComponent<JobScript>().income); }
        mainScript.money = mainScript.money + cost;
        mainScript.DeleteFactory(this.name);
		PlayerPrefs.DeleteKey(this.name);
		// Disabling the button keeps the sold factory from being bought again.
		GetComponent<Button>().interactable = false;
        sellSprite.GetComponent<Image>().sprite = soldSprite;

    }
	public virtual void Dummy(){}
	
}
