/*
 * Makes the umbrella follow the mouse pointer each frame while movement is allowed.
 * SetMovementEnabled turns this on or off.
 */
using UnityEngine;

public class UmbrellaController : MonoBehaviour
{
    private bool canMove = true;
    private Camera mainCamera;

    private void Start()
    {
        mainCamera = Camera.main;
        
    }

    private void Update()
    {
        if(canMove)
        {
            Vector3 mousePosition = Input.mousePosition;
            Vector3 worldPosition = mainCamera.ScreenToWorldPoint(mousePosition); //use to convert the mouse pointer
            // The mouse position's z is 0, so the converted point sits at the camera's depth. The
            // umbrella's own z is kept instead.
            worldPosition.z = transform.position.z;
            transform.position = worldPosition;
        }

    }

    public void SetMovementEnabled(bool enabled)
    {
        canMove = enabled;
    }
}
