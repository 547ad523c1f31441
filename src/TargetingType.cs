/*
 * Ways a turret ranks enemies in range, each mapped to a score by TurretAim.Score.
 */
using UnityEngine;
using System.Collections;

public enum TargetingType {
	Closest,
	Fastest,
	Slowest,
	Strongest,
	Weakest,
	Longest,
	Shortest
}
