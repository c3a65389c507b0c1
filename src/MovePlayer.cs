/*
 * Pushes the Rigidbody2D sideways each frame from the Horizontal axis, scaled by moveSpeed and
 * frame time.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    public float moveSpeed = 5f;
    private Rigidbody2D rigidbody;

    private void Start()
    {
        rigidbody = gameObject.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // inputs
        Vector3 directionalInputs = new Vector3(Input.GetAxis("Horizontal"), 0, 0); // left, right on keyboard
        // Normalizing makes any nonzero axis value push at full strength.
        directionalInputs.Normalize();
        rigidbody.AddForce(directionalInputs * Time.deltaTime * moveSpeed);
    }
}
