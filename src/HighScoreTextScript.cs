/*
 * Shows the best recorded time, kept in PlayerPrefs under "High Score" (0 when unset), as mm:ss
 * text, redrawing it every frame. UpdateHighScore stores a new time when it is not lower than the
 * saved one.
 */
using UnityEngine;

public class HighScoreTextScript : MonoBehaviour
{
    public UnityEngine.UI.Text highScoreText; //store the reference
    public StopWatchScript stopwatchScript; 

    // Start is called before the first frame update
    void Start()
    {
        highScoreText = GetComponent<UnityEngine.UI.Text>();
        DisplayHighScore();
    }

    // Update is called once per frame
    void Update()
    {
        DisplayHighScore();
    }

    public void UpdateHighScore(float highScore)
    {
        float currentHighScore = PlayerPrefs.GetFloat("High Score", 0f);

        // Equal times also rewrite the key, which leaves the stored value unchanged.
        if(highScore >= currentHighScore)
        {
            currentHighScore = highScore;
            PlayerPrefs.SetFloat("High Score", highScore);
        }

        highScoreText.text = "High Score: " + FormatTime(currentHighScore);
    }

    public void DisplayHighScore()
    {
        float currentHighScore = PlayerPrefs.GetFloat("High Score", 0f);
        highScoreText.text = "High Score: " + FormatTime(currentHighScore);
    }

    public string FormatTime(float time)
    {
        // Example: 125.7 seconds gives 2 minutes and floor(5.7) = 5 seconds, shown as "02:05".
        int minutes = Mathf.FloorToInt(time / 60f);
        int seconds = Mathf.FloorToInt(time % 60f);
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
