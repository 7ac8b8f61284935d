/*
 * Holds the run's score, the player's ragdoll and the four play-area borders, all reached through
 * the static instance that Awake sets. SetBorders writes all four borders at once.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {

	public static GamePlayManager instance;

	public Ragdoll ragdollPlayer;

	public int score;

	public float leftBorder;
	public float rightBorder;
	public float topBorder;
	public float bottomBorder;

	void Awake() {
		instance = this;
	}

	public int GetScore() {
		return score;
	}

	public void SetBorders(float left, float right, float top, float bottom) {
		leftBorder = left;
		rightBorder = right;
		topBorder = top;
		bottomBorder = bottom;
	}

}
