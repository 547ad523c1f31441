using UnityEngine;
using System.Collections;

// Names double as GUI style names (loot icons).
public enum LootType {
	Chill,
	Burn,
	Poison,
	Shock
}
