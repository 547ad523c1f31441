/*
 * Floats a text mesh along direction at speed while facing the camera, and grows its font from 1
 * to its authored size at 100 points per second, so size 50 takes half a second. OnDespawned
 * restores the starting state for pooled reuse.
 */
using UnityEngine;

public class Sliding : MonoBehaviour {
	
	public float speed = 3f;
	public Vector3 direction = Vector3.up;

	private Vector3 pos;
	private TextMesh textMesh;
	private float currentSize = 1f;
	private int maxSize;
	private int originalSize;
	private bool sizeDone;

	void Start () {
		textMesh = GetComponent<TextMesh>();
		maxSize = textMesh.fontSize;
		originalSize = textMesh.fontSize;
		textMesh.fontSize = 1;

	}
	void Update () {
	
		pos = transform.position + Time.deltaTime * direction * speed;
		transform.position = pos;
		transform.rotation = Camera.main.transform.rotation;

		if (!sizeDone) {
			currentSize += Time.deltaTime * 100f;
			if (currentSize >= maxSize) {
				textMesh.fontSize = maxSize;
				sizeDone = true;
			} else {
				textMesh.fontSize = Mathf.FloorToInt (currentSize);
			}
		}
	}

	void OnDespawned() {
		maxSize = originalSize;
		currentSize = 1f;
		sizeDone = false;
		textMesh.fontSize = 1;
	}
}
