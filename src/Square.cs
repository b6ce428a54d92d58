using UnityEngine;

public class Square : MonoBehaviour
{
    public float minSpeed = 1f;
    public float maxSpeed = 5f;
    public float speed = 5f; // Set the initial speed of the square
    int direction = 1; // Set the initial direction of the square
    float minX;
    float maxX;

    /// <summary>
    /// Each square picks its own speed once, between minSpeed and maxSpeed.
    /// </summary>
    void Start()
    {
        // Calculate the speed of the square
        speed = Random.Range(minSpeed, maxSpeed);

        // Calculate the minimum and maximum positions in world coordinates
        minX = Camera.main.ViewportToWorldPoint(Vector3.zero).x + transform.localScale.x / 2f;
        // Half the width is subtracted so the square's edge, not its centre, stops at the viewport
        // edge.
        maxX = Camera.main.ViewportToWorldPoint(Vector3.one).x - transform.localScale.x / 2f;
    }

    void Update()
    {
        // Calculate the new position of the square
        Vector3 currentPosition = transform.position;
        // Scaling by deltaTime keeps the speed in world units per second and stops movement while
        // the time scale is zero.
        currentPosition.x += speed * direction * Time.deltaTime;

        // Check if the square has reached the screen edges
        if (currentPosition.x >= maxX)
        {
            // Clamping to the edge stops a fast square from overshooting and flipping direction on
            // every following frame.
            currentPosition.x = maxX;
            direction = -1; // Reverse the direction
        }
        else if (currentPosition.x <= minX)
        {
            currentPosition.x = minX;
            direction = 1; // Reverse the direction
        }

        // Update the position of the square
        transform.position = currentPosition;
    }
    
    void OnCollisionEnter(Collision collision)
    {
        //if the square collides with a landing platform it becomes the child GameObject
        if(collision.gameObject.CompareTag("Platform"))
        {
            // Parenting makes the square move with the platform it landed on.
            transform.SetParent(collision.transform);
        }
    }
}
