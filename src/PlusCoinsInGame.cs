/*
 * A floating "+N" coin label that destroys itself 1.5 seconds after it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusCoinsInGame : MonoBehaviour {
	public Text textCoins;

	void Start () {
		Destroy (gameObject, 1.5f);
	}

	public void SetValue(int value) {
		textCoins.text = "+"+value;
	}
}
