/*
 * On any 2D collision, spawns every particle prefab here without rotation, then destroys this
 * object.
 */
using UnityEngine;

public class BulletDie : MonoBehaviour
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
