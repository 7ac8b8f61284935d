using UnityEngine;

// A power-up placed on the player; its effect lasts duration seconds, then the buster goes.
public class BaseBuster : MonoBehaviour {

	public float duration = 5;

	public void Activate() {
		Destroy (gameObject, duration);
	}

}
