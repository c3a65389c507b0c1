/*
 * Destroys a particle effect after a countdown that starts from the start-lifetime multiplier,
 * decreasing by scaled delta time each frame.
 */
using UnityEngine;


[RequireComponent(typeof(ParticleSystem))]
public class DestroyParticleSystemAfterDuration : MonoBehaviour
{

    #region Internal Variables

    private float particleSystemDuration;
    [SerializeField]
    private float durationTimer;

    #endregion
    void Awake()
    {
        // Despite the field name, this reads start lifetime, not main.duration. The object lives
        // as long as one particle, not the emission period.
        particleSystemDuration = GetComponent<ParticleSystem>().main.startLifetimeMultiplier;
        durationTimer = particleSystemDuration;
    }

    // Update is called once per frame
    void Update()
    {
        // Unlike the Death variant, reaching exactly zero is enough to destroy.
        if (durationTimer <= 0)
        {
            Destroy(this.gameObject);
        }
        else
        {
            durationTimer -= Time.deltaTime;
        }
    }
}
