/*
 * Tracks the most money ever held, income and power cost per second summed over every job button,
 * and the longest time offline. It loads these from PlayerPrefs, saves them back, and builds a
 * multi-line text summary. AssignVariables must run before the rate, offline and print methods,
 * because it sets mainScript, which they read.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Statistics : MonoBehaviour
{
	public long mostMoneyAtOnce;
	public float incomePerSecond;
	public float longesTimeOffline;
	public float powerIncome;
	public MainScript mainScript;
	public virtual void AssignVariables()
	{
		mainScript = Camera.main.GetComponent<MainScript>();
		// The long is stored as a string because PlayerPrefs has no long setter, and Save writes
		// it back with Convert.ToString, so the two must stay paired.
		if (PlayerPrefs.HasKey("MostMoneyAtOnce")) { mostMoneyAtOnce = Convert.ToInt64(PlayerPrefs.GetString("MostMoneyAtOnce")); }
		if (PlayerPrefs.HasKey("IncomePerSec")) { incomePerSecond = PlayerPrefs.GetFloat("IncomePerSec"); }
		if (PlayerPrefs.HasKey("LongestTimeOffline")) { longesTimeOffline = PlayerPrefs.GetFloat("LongestTimeOffline"); }
	}
	public virtual void SetMostMoney(long newMoney){ if (newMoney > mostMoneyAtOnce) mostMoneyAtOnce = newMoney; }
	public virtual void SetIncomePerSecond()
	{
		float incomePerSec = 0;
		foreach(GameObject job in mainScript.buttons) {
			// Each job adds its income divided by its completion time, so a job paying 10 every 2
			// seconds adds 5 per second.
			incomePerSec += job.GetComponent<JobScript>().income / job.GetComponent<JobScript>().completionTime;
		}
		incomePerSecond = incomePerSec;
	}
	public virtual void SetPowerIncome()
	{
		float powerPerSec = 0;
		foreach(GameObject job in mainScript.buttons) {
			powerPerSec += job.GetComponent<JobScript>().powerCost / job.GetComponent<JobScript>().completionTime;
		}
		powerIncome = powerPerSec;
	}
	public virtual void SetLongestTimeOff()
	{
		if (mainScript.passedTime > longesTimeOffline) longesTimeOffline = mainScript.passedTime;
	}
	public virtual void Save()
	{
		PlayerPrefs.SetString("MostMoneyAtOnce", Convert.ToString(mostMoneyAtOnce));
		PlayerPrefs.SetFloat("IncomePerSec", incomePerSecond);
		PlayerPrefs.SetFloat("LongestTimeOffline", longesTimeOffline);
	}
	public virtual string print()
	{
		string temp = "Most money owned at once: " + mostMoneyAtOnce + "\nIncome per second: " + incomePerSecond + "\nLongest time offline: " + ConvertTime() + "\nFactories: " + mainScript.buttons.Count + "\\" + mainScript.GetMaxFac();
		// The capacity and power lines are added only once the highest level reaches 10.
		if (mainScript.GetHighestLevel() >= 10) { temp = temp + "\nMax Capacity: " + mainScript.GetCapacity() + "\nPower usage per second: " + powerIncome; }
		return temp;
	}
	public virtual string ConvertTime()
	{
		float timeLeft = longesTimeOffline;
		int days = 0;
		int hours = 0;
		int minutes = 0;
		string temp = null;
		// Whole days, hours and minutes are peeled off in turn and the remainder is shown as
		// seconds. For example, 90061 becomes 1 day, leaving 3661, then 1 hour, leaving 61, then 1
		// minute and 1 second.
		while (timeLeft > 86400)
		{
			days++;
			timeLeft-=86400;
		}
		temp=days+" Days ";
		while (timeLeft > 3600)
		{
			hours++;
			timeLeft-=3600;
		}
		temp=temp+hours+" Hours ";
		while (timeLeft > 60)
		{
			minutes++;
			timeLeft-=60;
		}
		temp=temp+minutes+" Minutes "+timeLeft+" Seconds";
		return temp;
	}
}
