using UnityEngine;

public class BaseMenu : MonoBehaviour {

	public static BaseMenu instance;

	public bool isDebug;

	public DropCoinsMenu dropCoinsMenu;
	public GameOverMenu gameOverMenu;

	void Awake() {
		instance = this;
	}

	// A new run: the game-over menu goes and the score starts again from 0.
	public void StateRestart() {
		gameOverMenu.gameObject.SetActive (false);
		GamePlayManager.instance.score = 0;
	}

}
