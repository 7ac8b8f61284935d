/*
 * Registers its targets and Y scale factor with ShadowsManager at Start, then disables itself.
 */
using UnityEngine;

public class RegisterShadow : MonoBehaviour {
	
	public Transform[] targets;
	public float koefScaleY = 1.0f;

	private void Start () {
		ShadowsManager.instance.AddedShadow(this, targets, koefScaleY);
		enabled = false;
	}
}
