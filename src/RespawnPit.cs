using UnityEngine;



// This script can be used on an arbitrary object to trigger a Respawn of player (to prevent fall through)

public class RespawnPit : MonoBehaviour
{
    public GameObject respawnPoint;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only objects on layer 8 are moved; every other collider entering the pit is ignored.
        if(collision.gameObject.layer == 8)
        {
             collision.gameObject.transform.position = respawnPoint.transform.position;
        }
    }

}
