/*
 * Keeps one shadow for each registered target. AddedShadow clones the prefab under this object,
 * scales its y by the owner's factor, and stores owner, target and shadow at the same index in
 * three parallel lists. Each Update puts every shadow at its target's x and z on groundY, and
 * drops every entry whose owner is gone.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShadowsManager : MonoBehaviour {

	public static ShadowsManager instance;

	public Transform prefabShadow;
	public float groundY;

	private List<RegisterShadow> owners = new List<RegisterShadow>();
	private List<Transform> targets = new List<Transform>();
	private List<Transform> shadows = new List<Transform>();

	void Awake() {
		instance = this;
	}

	public void AddedShadow(RegisterShadow owner, Transform[] ownerTargets, float koefScaleY) {
		foreach (Transform target in ownerTargets) {
			Transform shadow = Instantiate (prefabShadow, transform);
			shadow.localScale = new Vector3 (shadow.localScale.x, shadow.localScale.y * koefScaleY, shadow.localScale.z);
			owners.Add (owner);
			targets.Add (target);
			shadows.Add (shadow);
		}
	}

	// Each shadow stays on the ground under its target, and goes with its owner.
	void Update() {
		// The loop runs backwards so that removing an entry does not shift entries that have not
		// been visited yet.
		for (int i = owners.Count - 1; i >= 0; i--) {
			if (owners [i]) {
				shadows [i].position = new Vector3 (targets [i].position.x, groundY, targets [i].position.z);
			} else {
				Destroy (shadows [i].gameObject);
				owners.RemoveAt (i);
				targets.RemoveAt (i);
				shadows.RemoveAt (i);
			}
		}
	}

}
