/*
 * While the left mouse button is held, each physics step turns the object to face the cursor's
 * world position and moves it part of the way there. Nothing moves while the button is up.
 */
using UnityEngine;


public class Movement : MonoBehaviour
{

    public Rigidbody2D rigit2dReference;
    public float speedStepMovement = 2f;
    public float distance;
    private float timeSpawn;
    private Vector3 mousePosition;
    private Vector3 targetPosition;
    public float offset;




    void FixedUpdate()
    {

        MovementPlayer();

    }
    /// <summary>
    /// плавное передвиение героя
    /// </summary>
    private void MovementPlayer()
    {

        if (Input.GetMouseButton(0))
        {
            mousePosition = Input.mousePosition;
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            Vector2 direction = new Vector2(mousePosition.x - transform.position.x, mousePosition.y - transform.position.y);
            // Setting transform.up points the object's local up axis along the vector from the
            // object to the cursor.
            transform.up = direction;

           // Each step covers Time.deltaTime/speedStepMovement of the remaining gap, so with a
           // 0.02 s fixed step and 2 that is 1% of the distance. The motion slows as the object
           // nears the cursor, and Vector2.Lerp sets z to 0.
           transform.position = Vector2.Lerp(transform.position, mousePosition,Time.deltaTime/speedStepMovement);
           

        }
             
    }

   
}
