using UnityEngine;

public class PlayRandomAudio : MonoBehaviour {
	public float cooldown;
	public AudioSource[] sound;

	private float currentTimer;
	private int i;

	void Update () {
		currentTimer += Time.deltaTime;

		// The timer resets to zero rather than subtracting the cooldown, so any overshoot past the
		// cooldown is dropped.
		if (currentTimer >= cooldown) {
			currentTimer = 0;
			
			// Random.value may return 1, so the index is capped at the last sound.
			i = Mathf.Min(Mathf.FloorToInt(Random.value * sound.Length), sound.Length - 1);
			sound[i].Play();
		}
	
	}
}
