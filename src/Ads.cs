/*
 * Runs a rewarded-ad button: each frame Update asks IsReady, enables the button only when it
 * returns true, and swaps between the ready and waiting texts. ShowAd registers OnFinished with
 * UnityAdsHelper before showing the ad. OnFinished grants one adToken and starts the cooldown,
 * which IsReady and the waiting countdown both read.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class Ads : MonoBehaviour
{
    public Text textReady;
    public Text textWaiting;

    public string zoneId;

    public float cooldownTime = 300;

    public int rewardAmount = 250;

    /// <summary>
    /// Time.time before which IsReady refuses; starts at 0, so the first check goes straight to
    /// UnityAdsHelper.
    /// </summary>
    float _cooldownTime;
    /// <summary>
    /// Seconds left shown to the player; counts down while the waiting text is visible and can go
    /// negative.
    /// </summary>
    float cooldownTimer;
    Button _button;
    MainScript mainScript;

    public void Start()
    {
        _button = GetComponent<Button>();
        mainScript = Camera.main.GetComponent<MainScript>();
    }

    public void Update()
    {
        if(_button)
        {
            _button.interactable = IsReady();

            if(textReady)
                textReady.enabled = _button.interactable;

            if(textWaiting)
                textWaiting.enabled = !_button.interactable;
        }

        if(textWaiting.enabled){
            cooldownTimer -= Time.deltaTime;
            // Before any ad the timer starts at 0, so a missing ad shows the countdown for about
            // one second before the connection message appears.
            if(cooldownTimer <= -1)
                textWaiting.text = "We were unable to load an Ad. Are you connected to the internet?";
            else
                textWaiting.text = "Next ad is available in " + Math.Round(cooldownTimer, 0) + " seconds.";   
        }
    }
  
    bool IsReady()
    {

        if (Time.time > _cooldownTime){
            return UnityAdsHelper.IsReady(zoneId);
        }
        // When the cooldown is still running, this text is overwritten in the same frame by
        // Update's countdown until the timer passes -1.
        textWaiting.text = "We were unable to load an Ad. Are you connected to the internet?";
        return false;
    }

    public void ShowAd()
    {
        // The callback must be set before ShowAd so that finishing the ad triggers the reward.
        UnityAdsHelper.onFinished = OnFinished;
        UnityAdsHelper.ShowAd(zoneId);
    }
    void OnFinished()
    {
        // Handle ad watched
        if(rewardAmount > 0)
        {
            Debug.Log("The player has earned a reward!");
            // A positive rewardAmount only enables the reward; the player gets one token whatever
            // the amount.
            mainScript.adToken++;
        }
        if(cooldownTime <= 0) return; // No need to schedule cooldown period
        // For example, with cooldownTime 300 and an ad finishing at Time.time 100, IsReady refuses
        // until 400 while the text counts down from 300.
        _cooldownTime = Time.time + cooldownTime;
        cooldownTimer = cooldownTime;
        Debug.Log("Next ad is available in " + cooldownTime + " seconds.");
    }
}
