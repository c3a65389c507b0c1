using UnityEngine;

public class ExplosionExpandOverTime : MonoBehaviour
{
    public float blastRadius; // finish size.
    public float blastDuration = 0.5f;

    private float blastClock = 0f;

    private float currentRadius;

    private Transform explosionSpriteTransform;


    private void Awake()
    {
        explosionSpriteTransform = gameObject.transform.GetChild(0); // assuming child 0 is the sprite object.
    }


    void Update()
    {
        // Once the clock passes blastDuration, growth stops and the collider keeps its last
        // radius.
        if (blastClock <= blastDuration)
        {
            // Fraction 0..1 of elapsed blast time, e.g. 0.25s of 0.5s gives 0.5.
            float percentBlastExpansion = Mathf.InverseLerp(0f, blastDuration, blastClock);

            // update physics collider object
            currentRadius = blastRadius * percentBlastExpansion;
            GetComponent<CircleCollider2D>().radius = currentRadius;

            Vector3 scaleAmount = new Vector3(percentBlastExpansion, percentBlastExpansion, percentBlastExpansion);
            // Scale is set to the fraction, so the sprite grows with the collider whatever the
            // frame rate.
            explosionSpriteTransform.localScale = scaleAmount;

            blastClock += Time.deltaTime;
        }
    }
}
