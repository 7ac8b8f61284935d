using UnityEngine;

public class ScoresManager : MonoBehaviour {

	public static ScoresManager instance;

	public string leaderboardId = "best_score";

	public int bestScore;
	public int countHearts;
	public int countHeadHits;

	void Awake() {
		instance = this;
	}

	public int GetBestScore() {
		return bestScore;
	}

	public int GetCountHearts() {
		return countHearts;
	}

	public int GetCountHeadHits() {
		return countHeadHits;
	}

	/// <summary>
	/// A score over the best becomes the best and goes to the leaderboard.
	/// </summary>
	public void TrySetBestScoreInLeaderboard(int score) {
		if (score > bestScore) {
			bestScore = score;
			Social.ReportScore (score, leaderboardId, success => Debug.Log ("Leaderboard report: " + success));
		}
	}

}
