using UnityEngine;

[System.Serializable]
public class RotateSprite : MonoBehaviour 
{
    public float rotateSpeed;

	// Update is called once per frame
	public void Update ()
    {
        // Turns rotateSpeed degrees per second; the modulo keeps one frame's step below a full
        // turn.
        transform.Rotate(Vector3.forward * (Time.deltaTime * rotateSpeed % 360));
	}
}
