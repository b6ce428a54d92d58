using UnityEngine;

public class GameController : MonoBehaviour
{
    public UmbrellaController umbrellaController;
    public GameObject gameOverScreen;
    public PauseGameScript pauseGameScript;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs when a particle system hits this object; a particle touching a square tagged "Square"
    /// ends the run.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {

        if (other.CompareTag("Square"))
       {
            gameOverScreen.SetActive(true);
            // The movement flag is cleared here; SetGameOver also disables the umbrella script, stops
            // time and the stopwatch, and records the high score.
            umbrellaController.SetMovementEnabled(false);
            pauseGameScript.SetGameOver(true);
        }
    }
    
}
