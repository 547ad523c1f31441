/*
 * Loading shows the load effect, turns off the music and shows the cursor; Update then waits just
 * over half a second before loading the named level.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	public Transform loadlevelEffect;
	public Transform music;

	float timer;
	
	bool load;
	string level;
	public void Loading (string l){
		level = l;
		load = true;
		loadlevelEffect.gameObject.SetActive(true);
		
		music.gameObject.SetActive(false);
		
		Screen.showCursor = true;
	}
	
	void Start () {
		loadlevelEffect.gameObject.SetActive(false);
	}
	
	void Update () {
		if (load){
			if (timer > 0.5f){
				Application.LoadLevel(level);
			}
			else {
				timer += Time.deltaTime;
			}
		}
	}
}
