/*
 * When the player enters the trigger, shows a message and can add feats, credits or bio to
 * ExportData. Once the cooldown runs out in Update, it can load another level. The same cooldown
 * keeps the trigger from firing again until it expires.
 */
using UnityEngine;

public class DisplayMessage : MonoBehaviour 
{
	public float cooldown = 10;
	public string message = string.Empty;
	public bool disableAfterTrigger;
	public bool loadLevelAfterTrigger;
	public string levelName = "Start";
	public bool giveFeat;
	public int giveCredits;
	public int giveBio;
	
	private float currentCooldown;
	private AnimatedGuiText animatedGuiText;
	private bool triggered;
	private LoadLevel loadLevel;
	private ExportData exportData;

	private void Start()
	{
		animatedGuiText = GameObject.Find("Animated Gui Text").GetComponent<AnimatedGuiText>();

		if (loadLevelAfterTrigger)
			loadLevel = GameObject.Find("Load Level").transform.GetComponent<LoadLevel>();
		
		// ExportData is looked up only when a reward is configured, so the reward settings must be
		// in place before Start runs.
		if (giveFeat || giveCredits > 0 || giveBio > 0)
			exportData = GameObject.FindGameObjectWithTag("ExportData").transform.GetComponent<ExportData>();
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && currentCooldown <= 0)
		{
			currentCooldown = cooldown;
			triggered = true;
			animatedGuiText.ShowText(message);
			
			// Disabling stops Update, but Unity still delivers trigger events to disabled
			// components. A level still to load keeps Update running, which loads it.
			if (disableAfterTrigger && !loadLevelAfterTrigger)
				enabled = false;
			
			if (giveFeat)
				exportData.feats++;
			if (giveCredits > 0)
				exportData.credits += giveCredits;
			if (giveBio > 0)
				exportData.bio += giveBio;
		}
	}
	
	private void Update()
	{
		if (currentCooldown > 0)
			currentCooldown -= Time.deltaTime;
		
		// The load waits until the cooldown set on trigger has run out, and clearing the flag
		// afterwards makes Loading run only once.
		if (loadLevelAfterTrigger && triggered && currentCooldown <= 0)
		{
			loadLevel.Loading(levelName);
			loadLevelAfterTrigger = false;
		}
	}
}
