using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeScreenScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //back to title screen button
    public void BackToTitleButton()
    {
        // The scene name must match a scene added to the build settings.
        SceneManager.LoadScene("TitleScreen");
    }
}
