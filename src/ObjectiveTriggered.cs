/*
 * With enrage set, anything entering the trigger whose EnemyHealth is not yet enraged is told to
 * find a new tower. GameOver reports a lost mission when Game Flow exists.
 */
using UnityEngine;

public class ObjectiveTriggered : MonoBehaviour {
	public bool enrage;
	public GameObject gameOver;
	private GameObject effect;
	private Transform enemy;
	private EnemyHealth enemyHealth;
	private GameObject towers;
	private GameObject allies;
	private Transform currentTower;

	void Start () {
		towers = GameObject.Find("Towers");
		allies = GameObject.Find("Allies");
	}
	
	void OnTriggerEnter (Collider other) {
		if (enrage) {
			enemyHealth = other.transform.GetComponent<EnemyHealth>();
			if (enemyHealth && !enemyHealth.enraged) {
				enemyHealth.FindNewTower ();
			}
		}
	}
	
	void GameOver () {
		if (GameObject.Find ("Game Flow")) {
			GameFlow gameFlow = GameObject.Find ("Game Flow").transform.GetComponent<GameFlow>();
			gameFlow.LoseMission ();
		}
	}
}
