/*
 * Runs the level-exit sequence when the player touches this trigger. OnTriggerEnter2D stops
 * grappling and freezes the player's body, then starts positionLock once. positionLock walks the
 * player to the standing spot, reveals this object's children, and plays the bomb and player exit
 * animations. After a fixed sequence of waits it loads the scene named by nextString.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BombManager : MonoBehaviour
{
    public GameObject offsetPlayerStandingAt;
    public GameObject grapple;
    public GameObject exitDoor;
    public string nextString;
    public bool startedAnimation;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            GameObject tempPlayer = collision.gameObject;
            
            // These steps repeat on every player contact, but the coroutine below starts only
            // once.
            tempPlayer.GetComponent<PlayerGrappleManager>().enabled = false;
            tempPlayer.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

            // Relies on child index 1 of the player being a SpriteRenderer to hide; the hierarchy
            // order matters.
            tempPlayer.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            
            grapple.GetComponent<GrapplePoint>().enabled = false;
            // startedAnimation is set inside the coroutine, so a second overlap cannot restart the
            // sequence or load the scene twice.
            if (!startedAnimation)
            {
                StartCoroutine(positionLock(tempPlayer));
            }
        }
    }

    IEnumerator positionLock(GameObject player)
    {
        startedAnimation = true;
        player.transform.Find("PivotVine").gameObject.SetActive(false);
        player.GetComponent<PlayerGrappleManager>().enabled = false;

        Vector2 vectorDistance = offsetPlayerStandingAt.transform.position - player.transform.position;

        // The Rigidbody2D is frozen, so the player is moved by Translate instead. Each 0.01 s step
        // covers 0.1 units until the player is within 0.4 units; a 2-unit gap takes about 16
        // steps.
        while (vectorDistance.magnitude > .4f)
        {
            player.transform.Translate(vectorDistance.normalized * .1f);
            yield return new WaitForSeconds(0.01f);
            vectorDistance = offsetPlayerStandingAt.transform.position - player.transform.position;
        }
        // Children start inactive and only appear once the player is in place.
        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetActive(true);
        }

        gameObject.GetComponent<Animator>().SetBool("BombAssembling", true);
        yield return new WaitForSeconds(1f);
        //play first player anim

        player.GetComponent<Animator>().enabled = true;
        player.GetComponent<Animator>().SetBool("isExiting", true);
        player.transform.Find("Player Sprite").Find("Arms").GetComponent<AnimateArms>().animOverride = true;
        player.transform.Find("Player Sprite").Find("Arms").GetComponent<Animator>().SetBool("isFoldingIn", true);
        // After arrival the sequence waits 1 + 1.6 + 1.9 = 4.5 seconds in total before the next
        // scene loads.
        yield return new WaitForSeconds(1.6f);
        player.transform.Find("Player Sprite").Find("Arms").gameObject.SetActive(false);
        yield return new WaitForSeconds(1.9f);

        SceneManager.LoadScene(nextString);
    }
}
