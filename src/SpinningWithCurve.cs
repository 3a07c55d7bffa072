/*
 * Spins the wheel this component sits on along an animation curve, costing one adToken per spin,
 * and pays out a reward chosen by the wheel's final angle. Spin starts the DoSpin coroutine, which
 * animates the angle frame by frame and triggers the pointer animation and a click sound whenever
 * the angle passes a pointer peg. When the spin ends, EvaulateRewards compares the z angle with
 * four reward ranges and shows the result in MainScript's ModalWindow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SpinningWithCurve : MonoBehaviour
{
	public AnimationCurve ac;
	public Vector2 reward1Borders;
	public Vector2 reward2Borders;
	public Vector2 reward3Borders;
	public Vector2 reward4Borders;

	bool spinning;
	MainScript mainScript;

    public Animator WheelPointerAnimator;
    public float wheelPointerHitAngle;
    public Vector2 helperVector;

    public AudioClip wheelPSound;

	// Use this for initialization
	public void Start ()
	{
		// Spin and the reward code use mainScript, so Start must run before any spin.
		mainScript = Camera.main.GetComponent<MainScript> ();
	}

	public IEnumerator DoSpin (float time, float maxAngle)
	{
		// StartCoroutine runs this line at once, so Spin sees the flag straight away and a second
		// click can't start another spin.
		spinning = true;
		float timer = 0;
		float startAngle = transform.eulerAngles.z;
		while (timer < time) {
			// The curve is sampled from 0 to 1 over the spin time; a curve ending at 1 brings the
			// wheel to maxAngle past its start angle.
			float angle = ac.Evaluate (timer / time) * maxAngle;
			transform.eulerAngles = new Vector3 (0, 0, angle + startAngle);
            // A peg is hit when the angle modulo wheelPointerHitAngle lies strictly between
            // helperVector.x and helperVector.y; with 30 and (0, 5), an angle of 62 gives 2 and
            // counts as a hit.
            if (transform.eulerAngles.z % wheelPointerHitAngle > helperVector.x && transform.eulerAngles.z % wheelPointerHitAngle < helperVector.y)
            {
                WheelPointerAnimator.SetTrigger("hit");
                if (!mainScript.gameObject.GetComponent<AudioSource>().isPlaying)
                    playSound(wheelPSound, 1);
                if(mainScript.debug)
                    Debug.Log("hit trigger with " + transform.eulerAngles.z);
            }
                
			timer += Time.deltaTime;
			yield return null;
		}
		// Snaps to the exact end angle, wrapped into 0 to 360, so the reward doesn't depend on the
		// last frame's curve value.
		transform.eulerAngles = new Vector3 (0, 0, ((maxAngle + startAngle) % 360));
		spinning = false;
		EvaulateRewards ();
	}

	 public void Spin ()
	{
		if (!spinning && mainScript.adToken > 0) {
			// The int overload of Random.Range excludes its maximum, so a spin turns between 360
			// and 1799 degrees over 3 to 10 seconds.
			StartCoroutine (DoSpin (Random.Range (3f, 10f), Random.Range (360, 1800)));
			mainScript.adToken--;
		}
	}

	 /// <summary>
	 /// Replaces the clip on MainScript's shared AudioSource, so it stops whatever that source was
	 /// playing.
	 /// </summary>
	 public void playSound(AudioClip sound, float vol) {
        mainScript.gameObject.GetComponent<AudioSource>().clip = sound;
        mainScript.gameObject.GetComponent<AudioSource>().volume = vol;
        mainScript.gameObject.GetComponent<AudioSource>().Play();
	}
	 public void EvaulateRewards ()
	{
		// The ranges are checked in order, with bounds excluded, and the first match wins; an
		// angle in none of them gets no reward.
		if (transform.eulerAngles.z > reward1Borders.x && transform.eulerAngles.z < reward1Borders.y) {
			mainScript.freeFactoryReward++;
			mainScript.gameObject.GetComponent<ModalWindow>().Choice ("Your next factory is for free! Congratz!", mainScript.Dummy);
		} else if (transform.eulerAngles.z > reward2Borders.x && transform.eulerAngles.z < reward2Borders.y) {
			// The product is cut toward zero, so 1001 becomes 1501.
			mainScript.money = (long)(mainScript.money * 1.5f);
			mainScript.gameObject.GetComponent<ModalWindow>().Choice ("You have added an extra 50% to your funds!", mainScript.Dummy);
		} else if (transform.eulerAngles.z > reward3Borders.x && transform.eulerAngles.z < reward3Borders.y) {
			mainScript.adToken += 3;
			mainScript.gameObject.GetComponent<ModalWindow>().Choice ("You have won extra 3 tokens!", mainScript.Dummy);
		} else if (transform.eulerAngles.z > reward4Borders.x && transform.eulerAngles.z < reward4Borders.y) {
			mainScript.money = (long)(mainScript.money * 1.2f);
			mainScript.gameObject.GetComponent<ModalWindow>().Choice ("You have added an extra 20% to your funds!", mainScript.Dummy);
		} else
			mainScript.gameObject.GetComponent<ModalWindow>().Choice ("It seems like you were out of luck this time.", mainScript.Dummy);
	}
}
