using UnityEngine;

public class GameController : MonoBehaviour
{
    public UmbrellaController umbrellaController;
    public GameObject gameOverScreen;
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
            // Only the movement flag is cleared here, so the umbrella script itself stays enabled.
            umbrellaController.SetMovementEnabled(false);
        }
    }
    
}
