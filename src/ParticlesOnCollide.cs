/*
 * Spawns each listed particle prefab at the first contact point of a collision. Each is rotated to
 * face against the velocity cached in the last Update, not the velocity after the contact.
 */
using UnityEngine;

public class ParticlesOnCollide : MonoBehaviour
{
    public GameObject[] particleSystemPrefabs;
    private Vector3 thisVelocity;
    private Rigidbody2D thisRB2D;
    private void Awake()
    {
        thisRB2D = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        thisVelocity = thisRB2D.velocity;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        foreach (GameObject prefab in particleSystemPrefabs)
        {
            float angle = Mathf.Atan2(thisVelocity.y, thisVelocity.x) * Mathf.Rad2Deg; // get velocity angle
            Vector3 spawnPoint = new Vector3(collision.GetContact(0).point.x, collision.GetContact(0).point.y, 0f);
            angle += 180f; // sprite bias
            Instantiate(prefab, spawnPoint, Quaternion.Euler(0f, 0f, angle));
        }
    }
}
