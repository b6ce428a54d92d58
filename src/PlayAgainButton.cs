using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayAgainButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //restart the game button
    public void RestartGame()
    {
        // Reloading the active scene by index resets every object in it to its starting state;
        // time is resumed first, since game over stopped it and the time scale outlives the reload.
        Time.timeScale = 1f; //resume time
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
