/*
 * On any 2D collision, plays the death sound prefab and every particle prefab at this position,
 * then destroys this object.
 */
using UnityEngine;

public class KillOnCollide : MonoBehaviour
{

    public GameObject[] particles;
    public GameObject deathSoundPrefab;
    public void OnCollisionEnter2D(Collision2D collision)
    {
        //Instantiate a death sound
        Instantiate(deathSoundPrefab, transform.position, Quaternion.identity);
        
        foreach (GameObject particle in particles)
        {
            Instantiate(particle, transform.position, Quaternion.identity);
        }
        
        //Destroy this gameObject
        Destroy(gameObject);
    }

}
