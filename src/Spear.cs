/*
 * An empty component, handed to a platform as a connected spear.
 */
using UnityEngine;

public class Spear : MonoBehaviour {
}
