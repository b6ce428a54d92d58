using UnityEngine;

public class ExitButtonScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //to exit the application
    public void ExitButton()
    {
        // Quit has no effect in the editor; it only closes a built player.
        Application.Quit();
    }
}
