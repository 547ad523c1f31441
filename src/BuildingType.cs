/*
 * Kinds of building as a plain enum, numbered from zero, Enemy first.
 */
using UnityEngine;
using System.Collections;

public enum BuildingType {
	Enemy,
	Unused,
	Research,
	Construction,
	Engineer,
	Soldier
}
