using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Grapple target: a touch or click within size of it pulls the player toward it, then flings the
/// player on release.
/// </summary>
public class GrapplePoint : MonoBehaviour
{
    // grapple constants
    public static float grappleSpeed = 10f;
    
    //Inspector vars
    public float size = 1f;                         // Size around the grapplePoint that constitutes a player's click
    public float grapplePointAddedStrength = 1f;    // How much to multiply the grapple point's thrust
    public bool isFingerReleased = true;            // a flag on whether the user has the finger down to grapple or not
    
    //Object vars
    private bool isGrappling;                       // a flag on whether this grapplePoint is current thrusting the player or not
    private bool hasBeenGrappled;
    private Camera MainCam;                         // The camera used to calculate the screetPosition converted to worldPosition for checking if the user is grappling
    private GameObject player;                      // The player prefab that is assigned when it can be

    private void Start()
    {
        MainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    /* This is the main logic for grappling since if the conditons are met to activate the grapple, the grapple coroutine
     * is called, moving the player toward the GrapplePoint on contact. It does not grapple if the player already is
     * currently grappling, if it is currently being grappled by another grapple point, or if there is a platform object
     * in the way */
    private void Update()
    {

        if (hasBeenGrappled)
        {
            // A tint marks points that have already launched the player.
            GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.7f, 0.8f);
        }
        
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        else
        {
            
            
            // Mobile Grapple Code
            if (Input.touchCount > 0)
            {
                // Only the first touch is considered, and only in the frame it went down.
                Touch finger = Input.GetTouch(0);
                if (finger.phase == TouchPhase.Began && isPressed(finger) && !player.GetComponent<PlayerGrappleManager>().isGrappling)
                {
                    // Grapple the player if there is no object in the way
                    int layer = LayerMask.NameToLayer("Platform");
                    // Bit mask built from the Platform layer, so only platforms can block the line
                    // to the point.
                    int mask = 1 << layer;
                    
                    Vector2 dist = gameObject.transform.position - player.transform.position;
                    // This is used to prevent the player from firing if there is a level geometry in the way
                    RaycastHit2D raycastHit = Physics2D.Raycast(player.transform.position, dist, dist.magnitude, mask);
                    
                    if (raycastHit.collider == null)
                    {
                        if (!isGrappling)
                        {
                            // A touch grapple also needs the player to be free of any other point.
                            if (!player.GetComponent<PlayerGrappleManager>().currentGrapplePoint)
                            {
                                StartCoroutine(grapple());
                            }
                        }

                    }
                    else
                    {
                        // Fail effects are skipped while the game is paused.
                        if (Time.timeScale != 0)
                        {
                            StartCoroutine(player.GetComponent<PlayerGrappleManager>().failGrapple(raycastHit.point));
                        }
                    }
                    
                    
                    
                    
                }

            }

            if (Input.GetMouseButtonDown(0) && isPressed(Input.mousePosition) && !player.GetComponent<PlayerGrappleManager>().isGrappling)
            {
                int layer = LayerMask.NameToLayer("Platform");
                int mask = 1 << layer;
                
                Vector2 dist = gameObject.transform.position - player.transform.position;
                // This is used to prevent the player from firing if there is a level geometry in the way
                RaycastHit2D raycastHit = Physics2D.Raycast(player.transform.position, dist, dist.magnitude, mask);
                
                if (raycastHit.collider == null)
                {
                    if (!isGrappling)
                    {
                        // A mouse grapple does not check currentGrapplePoint, unlike a touch
                        // grapple.
                        StartCoroutine(grappleMouseAnalog());
                    }

                }
                else
                {
                    if (Time.timeScale != 0)
                    {
                        StartCoroutine(player.GetComponent<PlayerGrappleManager>().failGrapple(raycastHit.point));
                    }
                }
            }
        }
    }

    public bool isPressed(Touch finger)
    {
        // The distance is measured in world units between the touch and this point.
        return Vector2.Distance(MainCam.ScreenToWorldPoint(finger.position), transform.position) <= size;
    }
    public bool isPressed(Vector2 mousePos)
    {
        return Vector2.Distance(MainCam.ScreenToWorldPoint(mousePos), transform.position) <= size;
    }
    public bool isReleased()
    {
        // Touch release means that no fingers at all are down.
        return Input.touchCount <= 0;
    }

    public bool isReleasedMouseAnalog()
    {
        return !Input.GetMouseButton(0);
    }

    /// <summary>
    /// Coroutine for a touch grapple: pulls the player toward the point with gravity turned off
    /// until release, arrival or a takeover, then applies a fling.
    /// </summary>
    public IEnumerator grapple()
    {
        isGrappling = true;
        player.GetComponent<PlayerGrappleManager>().currentGrapplePoint = gameObject;
        
        Vector2 StartDisplacement = new Vector2(0, 0);
        Vector2 Displacement = new Vector2(0,0);
        float modifierByDistance = 1;
        bool isOver = isReleased();
        // The start offset is fixed here and used for direction and progress; a zero offset would
        // make t undefined.
        StartDisplacement = transform.position - player.transform.position;

        while (!isOver)
        {
            if (player)
            {
                Displacement = transform.position - player.transform.position;
                player.GetComponent<Rigidbody2D>().gravityScale = 0;
                
                
                // t is the progress along the pull, from 0 at the start to 1 at the point; the
                // speed modifier rises from 1.5x to 10x along the way.
                float t = 1 - (Displacement.magnitude/StartDisplacement.magnitude);
                modifierByDistance = Mathf.Lerp(1.5f, 10f, t);

                // Motion follows the start direction, not the current one, so the path stays a
                // straight line.
                Vector2 translation = StartDisplacement.normalized * Time.deltaTime * grappleSpeed * modifierByDistance;

                // The pull stops within 2.5 units of the point, so the player never quite reaches
                // it.
                if (Displacement.magnitude > 2.5f)
                {
                    player.transform.Translate(translation);

                    //If the player fails to stay attached to the grapple and leaves
                    if (player.GetComponent<PlayerGrappleManager>().currentGrapplePoint != gameObject)
                    {
                        isOver = true;
                    }
                    //If the player overlaps its starting distance point
                    else if (Displacement.magnitude > StartDisplacement.magnitude)
                    {
                        isOver = true;
                    }
                }
                else
                {
                    isOver = true;
                }
                
                // A zero wait yields until the next frame.
                yield return new WaitForSeconds(.0f);
            }
            else
            {
                // The player is gone, so the pull ends.
                isOver = true;
            }
            
            if (!isOver)
            {
                isOver = isReleased();
            }
            
        }

        // The point can be grappled again, even when the player is gone.
        isGrappling = false;

        // If the player didn't fail then fling them toward basic direction
        if (player)
        {
            
            // shared values between both conditions
            Displacement = transform.position - player.transform.position;
            // Gravity is put back to 3.3 and must match the player's normal gravity scale.
            player.GetComponent<Rigidbody2D>().gravityScale = 3.3f;
            player.GetComponent<PlayerGrappleManager>().currentGrapplePoint = null;
            
            //If the player successfully reaches the grapple point this is triggered
            if (Displacement.magnitude > .3f)
            {
                Displacement = StartDisplacement;   //Use StartDisplament because it represents the fast speed of the player
                Displacement.Normalize();           // Normalize the vector for the sake of angles
                Displacement.x *= 1.4f;             //Adjust values to give aspect ratio (maybe)
                Displacement.y *= 1.4f;
                // The larger of x or y by size doubles, whichever way the pull went.
                if (Mathf.Abs(Displacement.x) > Mathf.Abs(Displacement.y))
                {
                    Displacement.x *= 2f;
                }
                else
                {
                    Displacement.y *= 2f;
                }
                
                // Force grows with the final speed modifier; with mod 10 times 250 a 1.4 component
                // gets a force of 3500.
                float mod = modifierByDistance * 250;
                player.GetComponent<Rigidbody2D>().AddForce(Displacement * mod * grapplePointAddedStrength);
                hasBeenGrappled = true;
            }
        }
        
        
    }

    /// <summary>
    /// Mouse version of grapple: the same pull and fling, ending on button release or within 2.5
    /// units of the point.
    /// </summary>
    public IEnumerator grappleMouseAnalog()
    {
        isGrappling = true;
        player.GetComponent<PlayerGrappleManager>().currentGrapplePoint = gameObject;
        
        Vector2 StartDisplacement = new Vector2(0, 0);
        Vector2 Displacement = new Vector2(0,0);
        float modifierByDistance = 1;
        // If the button is already up, the loop is skipped and the fling is applied at once.
        bool isOver = isReleasedMouseAnalog();
        StartDisplacement = transform.position - player.transform.position;

        while (!isOver)
        {
            if (player)
            {
                Displacement = transform.position - player.transform.position;
                player.GetComponent<Rigidbody2D>().gravityScale = 0;
                
                
                float t = 1 - (Displacement.magnitude/StartDisplacement.magnitude);
                modifierByDistance = Mathf.Lerp(1.5f, 10f, t);

                Vector2 translation = StartDisplacement.normalized * Time.deltaTime * grappleSpeed * modifierByDistance;

                if (Displacement.magnitude > 2.5f)
                {
                    player.transform.Translate(translation);
                }
                else
                {
                    isOver = true;
                }
                
                yield return new WaitForSeconds(.0f);
            }
            else
            {
                isOver = true;
            }
            
            if (!isOver)
            {
                isOver = isReleasedMouseAnalog();
            }
            
        }

        // The point can be grappled again, even when the player is gone.
        isGrappling = false;

        // If the player didn't fail then fling them toward basic direction
        if (player)
        {
            
            // shared values between both conditions
            Displacement = transform.position - player.transform.position;
            player.GetComponent<Rigidbody2D>().gravityScale = 3.3f;
            player.GetComponent<PlayerGrappleManager>().currentGrapplePoint = null;
            
            //If the player successfully reaches the grapple point this is triggered
            if (Displacement.magnitude > .3f)
            {
                Displacement = StartDisplacement;   //Use StartDisplament because it represents the fast speed of the player
                Displacement.Normalize();           // Normalize the vector for the sake of angles
                Displacement.x *= 1.4f;             //Adjust values to give aspect ratio (maybe)
                Displacement.y *= 1.4f;
                if (Mathf.Abs(Displacement.x) > Mathf.Abs(Displacement.y))
                {
                    Displacement.x *= 2f;
                }
                else
                {
                    Displacement.y *= 2f;
                }
                
                float mod = modifierByDistance * 250;
                player.GetComponent<Rigidbody2D>().AddForce(Displacement * mod * grapplePointAddedStrength);
                hasBeenGrappled = true;
            }
        }
    }
}
