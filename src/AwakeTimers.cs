/*
 * Switches off each listed transform at Awake and switches it back on once its time in timeToAwake
 * has passed, earliest first; after the last one it deactivates its own object. Both arrays must
 * be the same length, or the object is switched off at once.
 */
using UnityEngine;

public class AwakeTimers : MonoBehaviour
{
	public float[] timeToAwake;
	public Transform[] transformToAwake;
	
	private bool[] awaken;
	private float currentTime = 0;
	
	private int nextIntToAwake = 0;
	
	void Awake ()
	{
		InitVariables();
		// Mismatched arrays leave awaken unset and the object already switched off.
		if (awaken != null)
		{
			FindNextToAwake();
		}
	}
	
	private void InitVariables ()
	{
		if (timeToAwake.Length != transformToAwake.Length)
		{
			Debug.LogError ("AwakeTimers: Time To Awake does not have the same amount as Transform To Awake. Please fix.");
			gameObject.SetActive(false);
		}
		else
		{
			awaken = new bool[timeToAwake.Length];
			for (int i = 0; i < awaken.Length; i++)
			{
				awaken[i] = false;
				transformToAwake[i].gameObject.SetActive(false);
			}
		}
	}
	
	void Update ()
	{
		currentTime += Time.deltaTime;
		// At most one transform wakes per frame, so several due together wake on successive
		// frames.
		if (timeToAwake[nextIntToAwake] <= currentTime)
		{
			awaken[nextIntToAwake] = true;
			transformToAwake[nextIntToAwake].gameObject.SetActive(true);
			FindNextToAwake();
		}
	}
	
	private void FindNextToAwake ()
	{
		float bestTime = 1000000000f;
		
		nextIntToAwake = -1;
		
		for (int i = 0; i < awaken.Length; i++)
		{
			// Strict less-than makes the lowest index win ties.
			if (!awaken[i] && timeToAwake[i] < bestTime)
			{
				nextIntToAwake = i;
				bestTime = timeToAwake[i];
			}
		}
		
		if (nextIntToAwake == -1)
		{
			Debug.Log ("AwakeTimers: All transforms awaken, deactivating this script.");
			gameObject.SetActive(false);
		}
	}
}
