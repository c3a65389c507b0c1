using UnityEngine;

public class KnockbackOnCollide : MonoBehaviour
{
    public float knockBackScale = 1f;
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // otherCollider is this explosion's collider; the pushed body is the other object.
        Rigidbody2D explosionBody = collision.otherCollider.gameObject.GetComponent<Rigidbody2D>();
        Rigidbody2D otherCollidingBody = collision.gameObject.GetComponent<Rigidbody2D>();
        // Static geometry has no body to push.
        if (!otherCollidingBody)
        {
            return;
        }

        // where is the body getting hit?
        Vector3 knockBackDirection = otherCollidingBody.transform.position - explosionBody.transform.position;

        // get the normalized vector and multiply by the knockback scale.
        Vector3 vectorToApplyForce = knockBackDirection.normalized * knockBackScale;


        // Impulse applies the whole push at once rather than over time.
        otherCollidingBody.AddForce(vectorToApplyForce, ForceMode2D.Impulse);
    }
}
