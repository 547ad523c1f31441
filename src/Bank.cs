/*
 * Holds the player's resources, loot list and wisard level; each frame it regenerates mana, levels
 * up once experience reaches the threshold and plays its AudioSource when credits drop.
 */
using UnityEngine;

public class Bank : MonoBehaviour
{
	public float credits;
	public float bio;
	public float feats;
	public float mana;
	public float wisardXp;
	public float nextLvlXp;
	public LootType[] loot;
	
	public float startingCredits = 100;
	public float maxMana = 100;
	public float wisardXpFirstLevel = 100;
	public int wisardLvl = 1;
	public float manaRegen = 1;
	public int soldiers = 1;
	public int totalStaff = 1;
	
	private float lastCredits;
	
	private string logText = "\n";
	
	public bool RemoveLoot(LootType lootToRemove)
	{
		// Only the first matching entry is removed; with no match the array is left as it is and
		// false is returned.
		for (int i = 0; i < loot.Length; i++)
		{
			if (loot[i] == lootToRemove)
			{
				LootType[] lootPrep = new LootType[loot.Length-1];
				int l = 0;
				for (int j = 0; j < loot.Length; j++)
				{
					if (j != i)
					{
						lootPrep[l] = loot[j];
						l++;
					}
				}
				
				loot = new LootType[lootPrep.Length];
				System.Array.Copy(lootPrep, loot, lootPrep.Length);
				
				return true;
			}
		}
		
		return false;
	}
	
	public void AddLoot(LootType lootToAdd)
	{
		LootType[] lootPrep = new LootType[loot.Length];
		System.Array.Copy(loot, lootPrep, loot.Length);
		
		loot = new LootType[lootPrep.Length + 1];
		System.Array.Copy(lootPrep, loot, lootPrep.Length);
		
		loot[loot.Length -1] = lootToAdd;
	}
	
	// Use this for initialization
	void Start ()
	{
		credits = startingCredits;
		nextLvlXp = wisardXpFirstLevel;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (mana < maxMana)
		{
			mana += Time.deltaTime*manaRegen;
		}
		if (wisardXp >= nextLvlXp)
		{
			wisardLvl++;
			// Example with wisardXpFirstLevel 100: level 1 becomes 2 at 100 xp, the next threshold
			// becomes 100 + 2 × 100 = 300, xp restarts at 0 and manaRegen grows by 10 percent.
			nextLvlXp += wisardLvl * wisardXpFirstLevel;
			wisardXp = 0;
			manaRegen += manaRegen * 0.1f;
		}
		// True only when credits fell by more than 5 since the previous frame.
		if (lastCredits > credits + 5)
		{
			//Play sound of credits pop.
			audio.Play();
			
		}
		
		lastCredits = credits;
	}
}
