/*
 * Any 2D collision spawns each prefab in particles at this spot, unrotated, and then removes this
 * object.
 */
using UnityEngine;

public class BulletOnCollision : MonoBehaviour
{
    public GameObject[] particles;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        foreach (GameObject particle in particles)
        {
            Instantiate(particle, transform.position, Quaternion.identity);
        }


        //Destroy this gameObject
        Destroy(gameObject);
    }
}
