/*
 * Chases the player once they come within activateRange. Awake and later Updates look up the
 * player through GameManager's ManageGame. Once woken, the object stays awake and moves straight
 * at the player each frame.
 */
using UnityEngine;

public class CarrotMovementScript : MonoBehaviour
{
    GameObject player;
    public float maxSpeed = 10f;
    public float activateRange = 25f;
    bool isAwake;


    private void Awake()
    {
        GameObject temp = GameObject.Find("GameManager");
        // A UnityEngine.Object compared with false is true when it is unassigned or destroyed.
        if (player == false)
        {
            player = temp.GetComponent<ManageGame>().player;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (player)
        {
            Vector3 distance = (player.transform.position - transform.position);
            // Compares squared lengths to avoid a square root: the default range of 25 means
            // waking when the squared distance is under 625.
            if (distance.sqrMagnitude < (activateRange * activateRange))
            {
                isAwake = true;
                GetComponent<DestroyAfterDelay>().isTimerActive = true;
            }

            if (isAwake)
            {
                // Z is dropped so the chase stays in the 2D plane.
                Vector3 desired = new Vector3(distance.x, distance.y, 0);
                desired.Normalize();
                // desired becomes a per-frame step, e.g. 10 × 0.016 s ≈ 0.16 units at 60 fps. The
                // same small vector is also written as the body's velocity.
                desired *= maxSpeed * Time.deltaTime;
                GetComponent<Rigidbody2D>().velocity = desired;
                Vector3.ClampMagnitude(desired, maxSpeed);
                Vector3 newposition = transform.position + (desired);
                transform.position = newposition;
            }
        }
        else
        {
            GameObject temp = GameObject.Find("GameManager");
            player = temp.GetComponent<ManageGame>().player;
        }



    }
}
