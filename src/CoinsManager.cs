using UnityEngine;

public class CoinsManager : MonoBehaviour {

	public static CoinsManager instance;

	public int countCoins;

	void Awake() {
		instance = this;
	}

	// A purchase spends with a negative value.
	public void IncCoins(int value) {
		countCoins += value;
	}

}
