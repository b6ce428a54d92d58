using UnityEngine;
using UnityEngine.SceneManagement;

public class ResumeButtonScript : MonoBehaviour
{
    //this will hide the panel
    public GameObject pauseGameScreen;
    public UmbrellaController umbrellaController;
    public StopWatchScript stopwatchScript;
    public bool isPaused = false;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //the resume button will hide the pause panel and resume back to the game
    public void ResumeButton()
    {
        // Time is restored even when no pause screen is assigned, which unfreezes the game without
        // re-enabling the umbrella.
        Time.timeScale = 1f; //resume time

        if (pauseGameScreen != null)
        {
            pauseGameScreen.SetActive(false);
            //re-enable the umbrella controllers
            umbrellaController.enabled = true;
            //resume the stopwatch
            stopwatchScript.StartStopwatch();
        }

        isPaused = false;

    }
}
