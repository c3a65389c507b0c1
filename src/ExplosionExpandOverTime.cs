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
            // Scale is added each frame rather than set, so sprite size depends on frame count,
            // not only on the fraction.
            explosionSpriteTransform.localScale += scaleAmount;

            blastClock += Time.deltaTime;
        }
    }
}
