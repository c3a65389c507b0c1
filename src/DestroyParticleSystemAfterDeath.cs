/*
 * Destroys a particle effect once its start lifetime has passed, e.g. a start lifetime of 2 gives
 * about 2 seconds after Awake.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class DestroyParticleSystemAfterDeath : MonoBehaviour
{

    #region Internal Variables

    private ParticleSystem thisParticleSystem;
    [SerializeField]
    private float lifetimeClock;

    #endregion
    void Awake()
    {
        thisParticleSystem = GetComponent<ParticleSystem>();
        // Reads the start-lifetime multiplier rather than the system's duration. A scaled lifetime
        // curve changes how long the effect lasts.
        lifetimeClock = thisParticleSystem.main.startLifetimeMultiplier;
    }

    // Update is called once per frame
    void Update()
    {
        // Strictly below zero, so a clock landing exactly on 0 survives one more frame.
        if (lifetimeClock < 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            lifetimeClock -= Time.deltaTime;
        }
    }
}
