/*
 * Status effects an enemy can carry. TurretAim adds Slow and Dot.
 */
using UnityEngine;
using System.Collections;

public enum EffectType {
	Damage,
	Slow,
	Stun,
	Dot,
	Aoe
}
