using UnityEngine;

public class StopWatchScript : MonoBehaviour
{
    public UnityEngine.UI.Text stopwatchText; //use to store the reference to the text component
    public GameObject gameOverScreen; //the reference to the game over screen in the hierarchy

    private bool isRunning;
    private float elapsedTime;
    private float startTime;
    private float endTime;
    private float stopTime;

    // Start is called before the first frame update
    void Start()
    {
        ResetStopWatch();
    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning) //check if it is running
        {
            // Time is counted from scaled deltaTime, so it does not grow while the time scale is
            // zero.
            elapsedTime += Time.deltaTime;
            UpdateStopwatchText();
        }

        // The watch stops automatically once the game over screen is shown, whichever path showed
        // it.
        if(gameOverScreen.activeSelf)
        {
            StopStopwatch();
        }
         
    }

    public void StartStopwatch()
     {
        isRunning = true;
     }
    public void PauseStopwatch()
    {
        if(isRunning)
        {
            isRunning = false;
            endTime = Time.time;
        }
    }
    /// <summary>
    /// Clears the count only; the running state is left as it was.
    /// </summary>
    public void ResetStopWatch()
    {
        elapsedTime = 0f;
        UpdateStopwatchText();
    }
    public void ResumeStopwatch()
    {
        if(!isRunning)
        {
            isRunning = true;
            // startTime and stopTime are used only here and in GetElapsedTime, and deltaTime
            // accumulation drives the display.
            float pausedDuration = Time.time - stopTime; 
            startTime += pausedDuration;
        }
    }

    public void StopStopwatch()
    {
        isRunning = false; //stop the stopwatch
        UpdateStopwatchText();
    }

    public void SetRunning(bool running)
    {
        isRunning = running;
    }

    /// <summary>
    /// Shows whole minutes and seconds; 75.9 seconds is shown as "01:15".
    /// </summary>
    void UpdateStopwatchText() //update the stop watch
    {
        int minutes = Mathf.FloorToInt(elapsedTime / 60f);
        int seconds = Mathf.FloorToInt(elapsedTime % 60f);
        string minuteString = minutes.ToString("00");
        string secondString = seconds.ToString("00");
        stopwatchText.text = minuteString + ":" + secondString;
    }

    public float GetElapsedTime()
    {
        if(isRunning)
        {
            // While running, this adds seconds since startTime on top of the deltaTime total.
            return elapsedTime + Time.time - startTime;
        }
        else
        {
            return elapsedTime;
        }
         
    }

    public bool IsRunning()
    {
        return isRunning;
    }
}
