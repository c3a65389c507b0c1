/*
 * Sets this object's Health to zero when something tagged Player hits it with a relative speed at
 * or above killMagnitudeThreshold, 1.0 by default.
 */
using UnityEngine;

public class KillOnPlayerGrappleCollision : MonoBehaviour
{
    private GameObject player;
    public float killMagnitudeThreshold = 1.0f;
    public void Awake()
    {
        
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            player = collision.gameObject;
            if (collision.relativeVelocity.magnitude >= killMagnitudeThreshold)
            {
                GetComponent<Health>().health = 0;
            }
            
        }
    }
}
