using UnityEngine;
using UnityEngine.UI;

public class HighScoreDisplay : MonoBehaviour {
	public Text[] score;
	// Use this for initialization
	void Start () {
		DisplayHighScores();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DisplayHighScores()
	{
		Ranking r = HighscoreManager.LoadHighscore();
		for(int i = 1; i <= 10; i++)
		{
			score[i-1].text = "Score  : " + r.getRank(i).getScore();
		}

	}
}
