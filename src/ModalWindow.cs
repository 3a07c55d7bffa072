using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The dialog on the main camera: shows a question, with an icon when one is given. Yes runs its
/// action and closes; No shows only when a second action is given, runs it and closes.
/// </summary>
[System.Serializable]
public class ModalWindow : MonoBehaviour
{
	public GameObject modalPanel;
	public Text question;
	public Image iconImage;
	public Button yesButton;
	public Button noButton;

	public virtual void Choice (string question, UnityAction yesEvent)
	{
		Choice (question, null, yesEvent, null);
	}

	public virtual void Choice (string question, UnityAction yesEvent, UnityAction noEvent)
	{
		Choice (question, null, yesEvent, noEvent);
	}

	public virtual void Choice (string question, Sprite icon, UnityAction yesEvent)
	{
		Choice (question, icon, yesEvent, null);
	}

	public virtual void Choice (string question, Sprite icon, UnityAction yesEvent, UnityAction noEvent)
	{
		modalPanel.SetActive (true);
		this.question.text = question;
		iconImage.sprite = icon;
		iconImage.gameObject.SetActive (icon != null);

		yesButton.onClick.RemoveAllListeners ();
		yesButton.onClick.AddListener (ClosePanel);
		yesButton.onClick.AddListener (yesEvent);

		noButton.onClick.RemoveAllListeners ();
		noButton.gameObject.SetActive (noEvent != null);
		if (noEvent != null) {
			noButton.onClick.AddListener (ClosePanel);
			noButton.onClick.AddListener (noEvent);
		}
	}

	// Closes first, so an action that opens a new question keeps it open.
	void ClosePanel ()
	{
		modalPanel.SetActive (false);
	}
}
