/*
 * On hitting a layer-12 collider, spawns a landing particle effect one unit toward the side that
 * was hit, rotated to match, and spawns a copy of the landing sound source.
 */
using UnityEngine;

public class PlayLandingSound : MonoBehaviour
{
    public GameObject landingParticlePrefab;
    public GameObject landingSoundPrefab;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 12)
        {
            // slam on top
            if (collision.contacts[0].normal.y == 1)
            {
                // A normal with y of +1 means the surface is below, so the effect goes one unit
                // down and also 10 units toward negative z.
                Vector3 toMoveUp = new Vector3(0f, -1f, -10f);
                Instantiate(landingParticlePrefab, transform.position + toMoveUp, Quaternion.Euler(-90f, 0f, 0f));
            }

            // bottom
            else if (collision.contacts[0].normal.y == -1)
            {
                Vector3 toMoveDown = new Vector3(0f, 1f, -10f);
                Instantiate(landingParticlePrefab, transform.position + toMoveDown, Quaternion.Euler(90f, 0f, 0f));
            }

            // right 
            else if (collision.contacts[0].normal.x == 1)
            {
                Vector3 toMoveRight = new Vector3(-1f, 0f, -10f);
                Instantiate(landingParticlePrefab, transform.position + toMoveRight, Quaternion.Euler(180f, 0f, 0f));
            }

            // left
            else if (collision.contacts[0].normal.x == -1)
            {
                Vector3 toMoveLeft = new Vector3(1f, 0f, -10f);
                Instantiate(landingParticlePrefab, transform.position + toMoveLeft, Quaternion.Euler(0f, 0f, 0f));
            }

            // This runs whether or not any side matched, so a contact whose normal is not exactly
            // axis-aligned still plays the sound, without particles.
            Instantiate(landingSoundPrefab.GetComponent<AudioSource>());
        }
    }
}
