/*
 * Hides this object at start unless BaseMenu has debug mode on.
 */
using UnityEngine;

public class DebugGameObject : MonoBehaviour {

	void Start () {
		gameObject.SetActive (BaseMenu.instance.isDebug);
	}

}
