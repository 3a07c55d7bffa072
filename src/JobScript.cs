/*
 * Drives one job on screen: Update fills its progress bar and, on each full bar, pays money and
 * takes power from the shared MainScript. IncreaseIncome spends money to raise income, or power
 * cost for power jobs, and raises the upgrade price. Save stores the job's figures in PlayerPrefs
 * under jobName; LoadVariables reads them back and moves the bar on by the offline time.
 * OfflineMoneyCalc credits offline earnings. LoadVariables must run first, because it looks up
 * mainScript and the child Text, ProgressBar and Image that the other methods use.
 */
using System;
        using System.Text;
        using UnityEngine;
        using UnityEngine.UI;

        [System.Serializable]
        public class JobScript : MonoBehaviour
        {

            //figures
            public float completionTime;
            public float income;
            public float upgradeCost;
            /// <summary>
            /// A percentage: upgrades raise the upgrade cost by this much, and income by a quarter
            /// of it.
            /// </summary>
            public int upgradeIncreaseRate;
            /// <summary>
            /// Time of the last payout; it scales the payout, so a cycle that started mid-bar pays
            /// only its share.
            /// </summary>
            float lastShoot = 0;

            public string jobName;
            [HideInInspector]
            public Sprite mySprite = null;

            //player
            MainScript mainScript;

            //GameObjects
            [HideInInspector]
            public bool newlyBought;
            public GameObject particleEffect;
            Text jobText;
            Image progressBar;
            Image imageDisplay;

            //Sounds
            public AudioClip buySound;

            //power
            public float powerCost;

            public void Update()
            {
                // The bar fills in completionTime seconds; with 4 seconds it gains 0.25 per
                // second.
                progressBar.fillAmount += Time.deltaTime / completionTime;
                if(progressBar.fillAmount >= 1){
                    if (mainScript.power - powerCost >= 0){
                        // The payout is income times the elapsed time over completionTime. After a
                        // load with the bar at 0.5 and completionTime 4, the bar fills in 2
                        // seconds and pays half the income.
                        mainScript.money += Mathf.RoundToInt(income * ((Time.time - lastShoot) / completionTime));
                        mainScript.AddPower((long) -powerCost);
                    }
                    // The bar resets even when power ran short, so that cycle earns nothing.
                    lastShoot = Time.time;
                    progressBar.fillAmount = 0;
                }
            }

            public void IncreaseIncome()
            {
                if(mainScript.ComputeCorrectMoneySpending((long) upgradeCost)){
                    // For example, with a rate of 20 and income 100, income rises by 5. Power jobs
                    // keep their income and raise powerCost by the full 20%.
                    if (powerCost <= 0)
                        income += income / 100 * (upgradeIncreaseRate / 4f);
                    else
                        powerCost += powerCost / 100 * upgradeIncreaseRate;
                    mainScript.spentMoney = mainScript.spentMoney + (long)upgradeCost;
                    upgradeCost += upgradeCost / 100 * upgradeIncreaseRate;
                    // With a rate of 20, a cost of 250 becomes 300 and is rounded to a whole
                    // number.
                    upgradeCost = Mathf.RoundToInt(upgradeCost);
                    GameObject clone = null;
                    if (particleEffect != null)
                        clone = Instantiate(particleEffect, gameObject.transform.position, Quaternion.identity) as GameObject;
                    // The effect is parented to the job so it stays with it.
                    if (clone != null)
                        clone.transform.SetParent(gameObject.transform);
                    if (buySound != null && mainScript.sound)
                        mainScript.GetComponent<AudioSource>().PlayOneShot(buySound);
                    mainScript.stats.SetIncomePerSecond();
                }
                // The label is rebuilt even when the purchase is refused; power jobs show power
                // cost instead of profit.
                jobText.text = jobName + "\n profit: " + ConvertDisplay((float) Math.Round(income, 2)) + "\n upgrade costs: " + ConvertDisplay(upgradeCost);
                if (powerCost > 0)
                    jobText.text = jobName + "\n power cost: " + powerCost + "\n upgrade costs: " + ConvertDisplay(upgradeCost);
            }

            public void OnApplicationQuit()
            {




                // Saving on quit applies only to the Windows player and editor; Android saves on
                // pause instead.
                if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)

                    if (mainScript.save)
                    {
                        Save();
                    }

            }

            public void OnApplicationPause(bool paused)
            {
                if (Application.platform == RuntimePlatform.Android && mainScript.save)
                {
                    // Only pausing saves; resuming does nothing.
                    if (paused)
                        Save();
                }
            }

            public void Save()
            {
                // The order of the fields must match the indices LoadVariables parses: income,
                // upgradeCost, completionTime, fill, powerCost.
                PlayerPrefs.SetString(jobName, (income)+":"+upgradeCost+":"+completionTime+":"+progressBar.fillAmount+":"+powerCost);
            }

            public void LoadVariables()
            {
                mainScript = Camera.main.GetComponent<MainScript>();
                lastShoot = Time.time;

                jobText = transform.FindChild("Text").GetComponent<Text>();
                progressBar = transform.FindChild("ProgressBar").GetComponent<Image>();
                imageDisplay = transform.FindChild("Image").GetComponent<Image>();

                jobText.text = jobName + "\n profit: " + ConvertDisplay((float) Math.Round(income, 2)) + "\n upgrade costs: " + ConvertDisplay(upgradeCost);
                if (powerCost > 0)
                    jobText.text = jobName + "\n power cost: " + powerCost + "\n upgrade costs: " + ConvertDisplay(upgradeCost);
                if (mySprite != null)
                    imageDisplay.sprite = mySprite;

                // Without a saved entry the Inspector values stay in use.
                if (PlayerPrefs.HasKey(jobName))
                {
                    string[] loaded = PlayerPrefs.GetString(jobName).Split(':');
                    income = float.Parse(loaded[0]);
                    upgradeCost = float.Parse(loaded[1]);
                    completionTime = float.Parse(loaded[2]);
                    // The remainder of the offline time moves the bar on. A fill of 0.5,
                    // passedTime 9 and completionTime 4 give (0.5 + 1/4) % 1 = 0.75.
                    float leftOffset = (float.Parse(loaded[3]) + (mainScript.passedTime % completionTime) / completionTime) % 1;
                    Debug.Log("Offline fill: " + leftOffset);
                    progressBar.fillAmount = leftOffset;
                    powerCost = float.Parse(loaded[4]);

                    Debug.Log("Job: " + jobName + " income: " + income + " upgradeCost: " + upgradeCost + " completionTime: " + completionTime + " progressBar: " + progressBar.fillAmount);
                }
            }

            public string OfflineMoneyCalc()
            {
                string summary = jobName;
                // Jobs bought this session earn nothing offline; as online, each cycle uses powerCost
                // and pays only if the power lasts.
                if (!newlyBought && mainScript.power - (Convert.ToInt64(powerCost * (mainScript.passedTime / completionTime))) >= 0)
                {
                    // Partial cycles count. For example, powerCost 2, income 10, passedTime 100
                    // and completionTime 4 give 25 cycles, costing 50 power and paying 250.
                    mainScript.AddPower(-Convert.ToInt64(powerCost * (mainScript.passedTime / completionTime)));
                    mainScript.offlineMoney = mainScript.offlineMoney + Convert.ToInt64(income * (mainScript.passedTime / completionTime));
                    // The summary reads "name->amount"; when nothing is earned it is the bare
                    // name.
                    summary += "->" + Convert.ToInt64(income * (mainScript.passedTime / completionTime));
                    Debug.Log("Added " + Convert.ToInt64(income * (mainScript.passedTime / completionTime)) + " offline money");
                }
                return summary;
            }

            /// <summary>
            /// Each larger threshold overwrites the last, so the largest suffix wins: 2,500,000
            /// becomes "2.5M". The quotient is not rounded, and values up to 1000 are printed as
            /// they are.
            /// </summary>
            public string ConvertDisplay(float money)
            {
                string result = money.ToString();
                if(money > 1000) result = (money/1000) + "K";
                if(money > Mathf.Pow(10, 6)) result = (money/Mathf.Pow(10, 6)) + "M";
                if(money > Mathf.Pow(10, 9)) result = (money/Mathf.Pow(10, 9)) + "B";
                if(money > Mathf.Pow(10, 12)) result = (money/Mathf.Pow(10, 12)) + "Tr";
                if(money > Mathf.Pow(10, 15)) result = (money/Mathf.Pow(10, 15)) + " Quadrillion";
                return result;
            }
        }
