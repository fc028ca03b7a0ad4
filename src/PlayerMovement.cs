/*
 * Moves the player from the keyboard axes and faces the sprite left or right. Update reads the raw
 * axes, normalizes them so diagonal moves are no faster, and mirrors the sprite on x when moving
 * left. FixedUpdate then moves the Rigidbody2D by movementSpeed units per second in that
 * direction.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float movementSpeed = 1f;
    public float hf;
    public float vf;
    public Vector2 movement;
    public Rigidbody2D rigidbody;

    private void Start() {
        rigidbody = GetComponent<Rigidbody2D>();
    }
    
    private void Update()
    {
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");

        movement = movement.normalized;

        // These hold the component when it is above 0.01, 1 when it is below -0.01, and 0
        // otherwise; for example, a normalized (-0.71, 0.71) gives hf 1 and vf 0.71.
        hf = movement.x > 0.01f ? movement.x : movement.x < -0.01f ? 1 : 0;
        vf = movement.y > 0.01f ? movement.y : movement.y < -0.01f ? 1 : 0;

        if (movement.x < -0.01f)
        {
            this.gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
        }         
        else
        {
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }            
    }

    private void FixedUpdate() {
        rigidbody.MovePosition(rigidbody.position + movement * movementSpeed * Time.fixedDeltaTime);
    }
}
