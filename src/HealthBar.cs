using UnityEngine;
using System.Collections;

/// <summary>
/// Shows current over max by scaling the bar's x to that fraction of its starting width.
/// </summary>
public class HealthBar : MonoBehaviour {
	public float current;
	public float max;
	private float width;

	void Awake () {
		width = transform.localScale.x;
	}

	public void setHealth (float newCurrent, float newMax) {
		current = newCurrent;
		max = newMax;
		Vector3 s = transform.localScale;
		s.x = width * Mathf.Clamp01 (current / max);
		transform.localScale = s;
	}
}
