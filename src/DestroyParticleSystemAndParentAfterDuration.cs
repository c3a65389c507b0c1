/*
 * Destroys this particle effect's parent object, and with it this effect, once the system's main
 * duration has elapsed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ParticleSystem))]
public class DestroyParticleSystemAndParentAfterDuration : MonoBehaviour
{

    #region Internal Variables

    private float particleSystemDuration;
    [SerializeField]
    private float durationTimer;

    #endregion
    void Awake()
    {
        // main.duration is the emission period, so particles still alive after it are removed with
        // the parent.
        particleSystemDuration = GetComponent<ParticleSystem>().main.duration;
        durationTimer = particleSystemDuration;
    }

    // Update is called once per frame
    void Update()
    {
        if (durationTimer <= 0)
        {
            // Expects the object to sit under a parent.
            Destroy(transform.parent.gameObject);
        }
        else
        {
            durationTimer -= Time.deltaTime;
        }
    }
}
