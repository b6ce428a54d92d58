using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButtonScript : MonoBehaviour
{
    public GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //the play button will take the player to the game screen
    public void PlayButtonClicked()
    {
        //starts the game
        SceneManager.LoadScene("GameScreen");
        // These lines run after LoadScene is requested; the scene switch happens at the end of the
        // frame, so they still execute.
        gameManager.isPaused = false;
        Time.timeScale = 1f; //resume time

    }
}
