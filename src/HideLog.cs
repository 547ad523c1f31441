/*
 * An empty script: attaching it adds a component with no behaviour.
 */
using UnityEngine;
using System.Collections;

public class HideLog : MonoBehaviour {
}
