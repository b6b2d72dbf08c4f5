/*
 * Tracks the score and a combo multiplier and shows both in a UI Text. AddScore scales points by
 * the multiplier, and every maxCount hits in a row the multiplier rises and a bonus is added. If
 * three seconds pass without a hit, the multiplier drops back to 1. EndScore stores and reports a
 * new high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour 
{
   public Text multiText;
   private Text scoreText;
   public float highscore;

   public int score;
   public int current;

   private float currentTime;
   public Color newColor;
   public string trimText;
   public int index;
   public bool DebugMode;

   [HideInInspector]
   public int multiplier = 1;

	public int maxCount;
	private int correctCount = 0;
	private int scoreTransitionAdd = 5;

	[HideInInspector]
	public int totalMultiplier = 0;


	public float scoreCountSpeed = 10;
    // Use this for initialization
	void Start () 
    {
		scoreText = GetComponent<Text>();
    }

	// Update is called once per frame
	void Update () 
    {
        CountScore();
        UpdateScore();
        MultiplierTimer();
	}

    void MultiplierTimer()
    {
        // currentTime is the deadline set by the last AddScore; past it the multiplier drops to 1,
        // but correctCount keeps its value.
        if(Time.time > currentTime)
        {
            multiplier = 1;
        }
    }

    void CountScore()
    {
        current = score;
    }

	void AddMultiplier()
	{
		correctCount ++;
			
		// With maxCount 3, the third hit sets multiplier to 2, adds 5 bonus points and starts
		// counting again from 0.
		if(correctCount >= maxCount)
		{
			correctCount = 0;
			multiplier ++;
			score += scoreTransitionAdd;
			totalMultiplier ++;
		}
	}

	public void ResetMultiplier()
	{
		correctCount = 0;
		multiplier = 1;
	}

	public void AddScore(int s)
    {
        currentTime = Time.time + 3;
		// The multiplier is applied before this hit counts toward the next raise, so at multiplier
		// 1 a hit of 5 scores 5 even if it triggers the raise.
		score += s * multiplier;
		AddMultiplier ();
    }

	public void AddBonusScore(int s)
	{
		// Bonus points skip both the multiplier and the combo count.
		score += s;
	}

	public void EndScore()
	{		
		highscore = PlayerPrefs.GetFloat(".highscore",0);
			// The stored high score is read as a float and compared with the int score; only a
			// higher score is saved and sent to the leaderboard.
			if(score > highscore)
			{
				highscore = score;
				PlayerPrefs.SetFloat(".highscore",highscore);
				Social.ReportScore((int)highscore, "LEADERBOARD_HIGHSCORE_ID", (bool succes) => {});
			}
	}

	void UpdateScore()
	{
		if(multiplier > 1)
		{
			scoreText.text = "Score: " + current + "<color=#00FF00FF>" + " x" + multiplier + " </color>";
		}else
			scoreText.text = "Score: " + current;
    }
}
