/*
 * Destroys any object on layer 11 that enters this trigger; the empty Start and Update do nothing.
 */
using UnityEngine;

public class ItemPickup : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 11)
        {
            Destroy(collision.gameObject);
        }
    }
}
