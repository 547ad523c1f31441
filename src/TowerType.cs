using UnityEngine;
using System.Collections;

// Names double as GUI style names (build menu buttons, tower icons).
public enum TowerType {
	Gun,
	Cannon,
	Laser,
	Rocket
}
