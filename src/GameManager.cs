using UnityEngine;

/// <summary>
/// Holds only the pause flag, which the play button sets before loading the game scene.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Start is called before the first frame update
    public bool isPaused;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
