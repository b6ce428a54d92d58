using UnityEngine;

public class PauseGameScript : MonoBehaviour
{

    public GameObject pauseGameScreen;
    public GameObject gameOverScreen;
    public GameObject umbrella;
    public StopWatchScript stopwatchScript;
    public HighScoreTextScript highScoreTextScript;
    UmbrellaController umbrellaController;
    public bool isPaused = false;
    bool isGameOver = false; 

    // Start is called before the first frame update
    void Start()
    {
        //get the umbrella controller script
        umbrellaController = umbrella.GetComponent<UmbrellaController>();
        //start the stopwatch
        stopwatchScript.StartStopwatch();
        // The reset clears the time and text but keeps the running flag set by the call before it.
        stopwatchScript.ResetStopWatch();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape is ignored after game over, so the game over screen cannot be replaced by the
        // pause screen.
        if(Input.GetKeyDown(KeyCode.Escape) && !isGameOver)
        {
            TogglePause();
        }
        
    }

    void TogglePause()
    {
        bool isPauseScreen = pauseGameScreen.activeSelf; //check if the PauseGameScreen is active in the hierarchy
        bool isGameOverScreen = gameOverScreen.activeSelf; //check if the GameOverScreen is active in the hierarchy
        // This returns whenever the pause screen is already showing, so Escape only pauses and
        // resuming goes through the resume button.
        if (isPauseScreen || isGameOverScreen)
        {
            return; //if paused or game over, pressing escape will do nothing
        }

        // The flag is flipped before the branch, which reads the screen state captured above
        // rather than this flag.
        isPaused = !isPaused;
        if (isPauseScreen)
        {
            Time.timeScale = 1;//time resumes 
            umbrellaController.enabled = true; //enable the script for the umbrella to be controlled
            stopwatchScript.StartStopwatch(); //starts the stopwatch
            pauseGameScreen.SetActive(false); //hide the pause game screen
        }
        else
        {
            // Setting the time scale to zero freezes physics, particles and scaled deltaTime, so
            // squares and the stopwatch stop advancing.
            Time.timeScale = 0f; //time stops
            umbrellaController.enabled = false; //disable the script 
            stopwatchScript.PauseStopwatch(); //pauses the stopwatch
            pauseGameScreen.SetActive(true); //show the pause game screen
        }
    }

    /// <summary>
    /// True ends the run and records the time as a high score candidate; false restores play with
    /// the pause screen shown.
    /// </summary>
    public void SetGameOver(bool gameOver)
    {
        isGameOver = gameOver;
        if(gameOver)
        {
            Time.timeScale = 0f; //time stops
            umbrellaController.enabled = false; //disable the script
            pauseGameScreen.SetActive(false); //hide the pause game screen
            gameOverScreen.SetActive(true); //show the game over screen
            stopwatchScript.StopStopwatch(); //stop the stopwatch
            
            // Read after stopping, so this is the accumulated elapsed time rather than the running
            // formula.
            float highScore = stopwatchScript.GetElapsedTime();
            // UpdateHighScore stores the value only when it is at least the saved best.
            highScoreTextScript.UpdateHighScore(highScore); //update the high score text on the screen
            highScoreTextScript.DisplayHighScore();

        }
        else
        {
            Time.timeScale = 1f; //resume back to the game
            umbrellaController.enabled = true;
            pauseGameScreen.SetActive(true);
            gameOverScreen.SetActive(false);
            stopwatchScript.StartStopwatch(); //resume the stopwatch
        }
    }
}
