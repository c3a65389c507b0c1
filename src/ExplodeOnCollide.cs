/*
 * Whenever this object collides, it spawns the explosion prefab at its own collider's position and
 * hands that prefab the blast radius and blast force.
 */
using UnityEngine;

public class ExplodeOnCollide : MonoBehaviour
{
    public GameObject explosionColliderPrefab;
    public float blastRadius = 1f;
    public float blastForce = 1f;

    public void OnCollisionEnter2D(Collision2D collision)
    {
        GameObject blastCollider = Instantiate(explosionColliderPrefab, collision.otherCollider.transform.position, Quaternion.identity);
        blastCollider.GetComponent<ExplosionExpandOverTime>().blastRadius = blastRadius;
        blastCollider.GetComponent<KnockbackOnCollide>().knockBackScale = blastForce;
    }
}
