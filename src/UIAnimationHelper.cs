/*
 * Plays flip animations on the shop and settings button groups and switches which panel is shown.
 * Each change method shuffles its animator array in place and starts a coroutine. The coroutine
 * triggers the buttons in that order, toggling their interactable state, playing a sound and
 * waiting a random delay. Afterwards it activates only the panel whose index matches. Passing -2
 * opens every button at once with no delay, and since no index equals -2, it hides every panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UIAnimationHelper : MonoBehaviour
{
	public AudioClip flipSound;
	[Tooltip("Shop Buttons")]
	[Header("Shop")]
    public Animator[] shopButtonAnimators;
    public GameObject[] scrollViews;
    public float maxRandomTime = 0.3f;

    [Header("Settings")]
    public Animator[] settingButtonAnimators;
    public GameObject[] settingButtonContents;

    [Header("Main Area")]
    public Animator tapButtonAnimator;
    public Animator[] otherButtonAnimators;

	
	
	public virtual void ShopButtonsChange(int scrollViewNumber)
	{
		// The shuffled array is kept in the field, so the next press starts from this order.
		shopButtonAnimators = ShuffleAnimatorArray(shopButtonAnimators);
		StartCoroutine(FlipShopButtons(scrollViewNumber));
	}
	
	public virtual void SettingButtonsChange(int contentNumber)
	{
		settingButtonAnimators = ShuffleAnimatorArray(settingButtonAnimators);
		StartCoroutine(FlipSettingButtons(contentNumber));
	}
	
	public virtual Animator[] ShuffleAnimatorArray(Animator[] array)
	{
        // Each position swaps with a random position from the whole array, since the integer Range
        // excludes its upper bound and gives 0 to Length-1.
        for (int i = 0; i < array.Length; i++)
        {
            int rnd = UnityEngine.Random.Range(0, array.Length);
            Animator swap = array[i];
            array[i] = array[rnd];
            array[rnd] = swap;
		}
		return array;
	}
	
	public virtual IEnumerator FlipShopButtons(int scrollViewNumber)
	{
        
        for (int i = 0; i < shopButtonAnimators.Length; i++)
        {
			if (scrollViewNumber != -2) {
				shopButtonAnimators[i].SetTrigger("change");
				// Toggling rather than setting means each non -2 call flips every button between
				// enabled and disabled.
				shopButtonAnimators[i].GetComponent<Button>().interactable = !shopButtonAnimators[i].GetComponent<Button>().interactable;
				GetComponent<AudioSource>().PlayOneShot(flipSound);
				// The float Range gives a pause between 0 and maxRandomTime, for example up to 0.3
				// seconds, so the buttons flip one after another.
				yield return new WaitForSeconds(UnityEngine.Random.Range(0, maxRandomTime));
			} else {
				shopButtonAnimators[i].SetTrigger("open");	
				shopButtonAnimators[i].GetComponent<Button>().interactable = true;
			}
		}
		// This runs only after the last button has been triggered, so the panel changes at the end
		// of the flip sequence.
		for (int i = 0; i < scrollViews.Length; i++)
		{
			if (i == scrollViewNumber) scrollViews[i].SetActive(true); else scrollViews[i].SetActive(false);
			
		}
	}
	
	/// <summary>
	/// Same as FlipShopButtons for the settings buttons and their content panels, with -2 meaning open
	/// all.
	/// </summary>
	public virtual IEnumerator FlipSettingButtons(int contentNumber)
	{
		
        
        for (int i = 0; i < settingButtonAnimators.Length; i++)
		{
			// As in the shop version, -2 opens and enables every button in one frame with no
			// sound.
			if (contentNumber != -2) {
				settingButtonAnimators[i].SetTrigger("change");
				settingButtonAnimators[i].GetComponent<Button>().interactable = !settingButtonAnimators[i].GetComponent<Button>().interactable;			
				GetComponent<AudioSource>().PlayOneShot(flipSound);
				yield return new WaitForSeconds(UnityEngine.Random.Range(0, maxRandomTime));
			} else {
				settingButtonAnimators[i].SetTrigger("open");
				settingButtonAnimators[i].GetComponent<Button>().interactable = true;
			}
		}
		for (int i = 0; i < settingButtonContents.Length; i++)
		{
			if (i == contentNumber) settingButtonContents[i].SetActive(true); else settingButtonContents[i].SetActive(false);
			
		}

	}
	
	/// <summary>
	/// Triggers the tap button first and then, 0.05 seconds later, all other main area buttons
	/// together, so it must be started as a coroutine.
	/// </summary>
	public virtual IEnumerator MainAreaButtonAnimation()
	{
		tapButtonAnimator.SetTrigger("change");
		yield return new WaitForSeconds(0.05f);
		foreach (Animator animator in otherButtonAnimators)
		{
			animator.SetTrigger("change");
		}
	}
	
}
