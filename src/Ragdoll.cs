/*
 * An empty component; GamePlayManager keeps a reference to the player's one.
 */
using UnityEngine;

public class Ragdoll : MonoBehaviour {
}
