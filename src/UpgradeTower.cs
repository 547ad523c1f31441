/*
 * An empty component: attaching it adds no behaviour to an object.
 */
using UnityEngine;
using System.Collections;

public class UpgradeTower : MonoBehaviour {
}
