/*
 * Hides its renderer at start and shows it once its particle system has stopped; Coloring tints
 * both.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour {
	
	private bool finished;
	
	void Start () {
		renderer.enabled = false;
	}
	
	public void Coloring (Color color){
		renderer.material.color = color;
		particleSystem.startColor = color;
	}

	void Update () {
		if (!finished && !particleSystem.IsAlive()){
			renderer.enabled = true;
		}
	}
}
