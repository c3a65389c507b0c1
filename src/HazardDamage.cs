/*
 * Sets the health of any colliding object that has a Health component straight to zero.
 */
using UnityEngine;


public class HazardDamage : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Health>())
        {
            collision.gameObject.GetComponent<Health>().health = 0;
        }
    }
}
