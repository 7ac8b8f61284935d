/*
 * Spawns a given number of falling coin effects as children at random positions.
 */
using UnityEngine;

public class DropCoinsMenu : MonoBehaviour {

	public RectTransform prefabDropCoin;

	void Start () {
		
	}

	public void AddedCoins(int count) {
		for (int i = 0; i < count; i++) {
			RectTransform rt = Instantiate (prefabDropCoin, transform);
			// The integer form of Random.Range leaves out the maximum, so x falls in -1000..999
			// and y in 200..999.
			rt.anchoredPosition = new Vector2 (Random.Range (-1000, 1000), Random.Range (200, 1000));
		}
	}

}
