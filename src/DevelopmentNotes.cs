/*
 * An empty component that holds no data and runs no code.
 */
using UnityEngine;

public class DevelopmentNotes : MonoBehaviour {

}
