using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Draws the vine to the current grapple point, counts chained grapples and plays the
/// failed-grapple animation.
/// </summary>
public class PlayerGrappleManager : MonoBehaviour
{
    //Inspector vars
    public float grappleChainResetDelay = 1f;
    
    // Object Vars
    public GameObject currentGrapplePoint; //This is set in the grapplePoint script when grappling is being done
    public GameObject pivotVine;

    public GameObject particleLeavesPrefab;
    public GameObject vineEmissionPrefab;
    public GameObject grappleSoundPrefab;
    public int grappleChainCount =  0;
    
    //Vars to control grapple chain mechanics
    private bool isGrappleChecking = false;
    private bool isFailAnimationPlaying = false;
    /// <summary>
    /// Set while a grapple point is attached, and read by GrapplePoint to block a second grapple.
    /// </summary>
    [SerializeField] public bool isGrappling;  //This holds so that the player can't grapple onto another hook while being grappled


    // Start is called before the first frame update
    void Start()
    {
        //Locating pivotVine line
        pivotVine = GameObject.Find("PivotVine");
        // The PivotVine object must exist in the scene; it is hidden until a grapple starts.
        pivotVine.SetActive(false);
    }

    void FixedUpdate()
    {
        if (GetComponent<Health>().health <= 0)
        {
            // Death detaches the player, which ends the vine and the grapple pull.
            currentGrapplePoint = null;
        }
    }

    // This logic is controlling the vine pivot from the player to the grapplepoint
    void Update()
    {

        
        if (currentGrapplePoint && Time.timeScale != 0)
        {
            isFailAnimationPlaying = false;
            Vector2 distance =  currentGrapplePoint.transform.position - gameObject.transform.position;
            float angle;
            // The angle is measured from a 45 degree reference, then 45 is subtracted, which gives
            // the angle from +x.
            angle = Vector2.SignedAngle(new Vector2(.1f,.1f), distance) - 45;
            
            //Spawn the particles
            if (particleLeavesPrefab && !isGrappling)
            {
                Vector2 playerOffsetUp = new Vector2(0, .6f);
                Vector2 particlesPos = gameObject.transform.position + (Vector3)playerOffsetUp + (currentGrapplePoint.transform.position - gameObject.transform.position) * .04f;
                Quaternion particleRotation = Quaternion.Euler(0,0,angle -90);
                Quaternion vineParticleRotation = Quaternion.Euler(0,0,angle);
                SpawnVineParticles(vineParticleRotation);
                Instantiate(particleLeavesPrefab, particlesPos , particleRotation);
            }
            isGrappling = true;
            pivotVine.GetComponent<LineRenderer>().startColor = Color.white;
            pivotVine.GetComponent<LineRenderer>().endColor = Color.white;

            pivotVine.SetActive(true);
            
            Vector3[] positions = new Vector3[]{currentGrapplePoint.transform.position,gameObject.transform.position};
            pivotVine.GetComponent<LineRenderer>().SetPositions(positions);
        }
        else
        {
            // This runs only once per grapple end, since the vine is hidden afterwards; a fail
            // animation is left alone.
            if (pivotVine.activeSelf && !isFailAnimationPlaying)
            {
                //Because of the delay
                grappleChainCount++;
                
                //dont reset chains count
                stopGrappleTimer();
                pivotVine.SetActive(false);

                //Instantiate the sound
                Instantiate(grappleSoundPrefab.GetComponent<AudioSource>(), transform.position, Quaternion.identity);
            }
            isGrappling = false;
        }
        // Use a delay to count the grapple chains
        if (grappleChainCount > 0 && !isGrappleChecking)
        {
            // The string form is used so that StopCoroutine with the same name can stop it.
            StartCoroutine("grappleChainTimer");
        }
    }

    public void stopGrappleTimer()
    {
        StopCoroutine("grappleChainTimer");
        isGrappleChecking = false;
    }

    // Grapple Chain Concept for Score Multipliers
    private IEnumerator grappleChainTimer()
    {
        isGrappleChecking = true;
        // Delay
        yield return new WaitForSeconds(grappleChainResetDelay);
        grappleChainCount = 0;
        isGrappleChecking = false;
    }
     
    //Particle Spawns when called
    public void SpawnVineParticles(Quaternion rotation)
    {
        Vector2 posPlayer = gameObject.transform.position;
        Vector2 posPoint = currentGrapplePoint.transform.position;
        Vector2 distVec = posPoint - posPlayer;
        float distFloat = distVec.magnitude;
        // One particle per 1.5 units of distance; for example, 6 units gives 4 particles spaced
        // 1.5 apart, the last one at the point.
        int spawnCount = (int)(distFloat/1.5f);
        for (int i = 1; i <= spawnCount; i++)
        {
            Vector2 normVec = distVec / spawnCount; // Normalize the vector by spawn count
            Vector2 spawnPoint = posPlayer +  (normVec * i);
            if (vineEmissionPrefab)
            {
                Instantiate(vineEmissionPrefab, spawnPoint, rotation);
            }
        }
    }

    /// <summary>
    /// Shows the vine to a blocking hit point for about ten short steps, then hides it.
    /// </summary>
    public IEnumerator failGrapple(Vector2 pos)
    {
        if (Time.timeScale != 0)
        {
            pivotVine.SetActive(true);
        }
        
        isFailAnimationPlaying = true;
        for (float i = 0; i < 1.0f; i += .1f)
        {
            // A new grapple clears the flag, and the remaining steps then do nothing.
            if (isFailAnimationPlaying)
            {
                Vector3[] failPositions = new Vector3[]{pos, gameObject.transform.position};
                pivotVine.GetComponent<LineRenderer>().SetPositions(failPositions);
                yield return new WaitForSeconds(.01f);
            }
        }

        isFailAnimationPlaying = false;
        pivotVine.SetActive(false);
    }
}
