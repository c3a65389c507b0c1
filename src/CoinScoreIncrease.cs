/*
 * Handles pickups such as coins and key items. Either a trigger overlap or a collision with the
 * Player runs the same steps. It adds ScoreToGain to the shared TimeScoreSingleton, spawns a score
 * text, plays a sound and disables the box collider. Then it either hides the sprite or sends a
 * key item toward its HUD indicator through MoveKeyItemToPosition. playSoundThenDie then destroys
 * the object three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinScoreIncrease : MonoBehaviour
{
    public float ScoreToGain = 100;
    public GameObject scoreParticle;
    public GameObject audioPrefab;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Nothing happens unless scoreParticle is assigned, so a pickup without it never
            // awards score or disappears.
            if (scoreParticle)
            {
                GameObject temp = GameObject.Find("PlayerDataManager");
                if (temp)
                {
                    // Score is only added when a PlayerDataManager exists; the visual and audio
                    // feedback still plays without it.
                    temp.GetComponent<TimeScoreSingleton>().currentScore += ScoreToGain;

                }

                GameObject coinScore = Instantiate(scoreParticle, transform.position, Quaternion.identity);
                coinScore.GetComponent<TextParticle>().scoreNum = ScoreToGain;
                if (gameObject.GetComponent<AudioSource>())
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
                if (gameObject.GetComponent<BoxCollider2D>())
                {
                    // Disabling the box collider stops further contacts from scoring twice during
                    // the 3-second delay; other collider types stay active.
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }

                // Key items stay visible and are flown to the HUD; ordinary pickups just vanish.
                if (gameObject.GetComponent<KeyItemSpawn>())
                {
                    if(gameObject.GetComponent<Animator>())
                    gameObject.GetComponent<Animator>().enabled = (false);
                    gameObject.GetComponent<KeyItemSpawn>().enabled = false;
                    MoveKeyItemToPosition();
                }
                else
                {

                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                StartCoroutine(playSoundThenDie());
            }
        }
    }

    /// <summary>
    /// Same steps as OnTriggerEnter2D, for pickups whose collider is solid rather than a trigger.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            if (scoreParticle)
            {
                GameObject temp = GameObject.Find("PlayerDataManager");
                if (temp)
                {
                    temp.GetComponent<TimeScoreSingleton>().currentScore += ScoreToGain;

                }

                GameObject coinScore = Instantiate(scoreParticle, transform.position, Quaternion.identity);
                coinScore.GetComponent<TextParticle>().scoreNum = ScoreToGain;
                if (gameObject.GetComponent<AudioSource>())
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
                if (gameObject.GetComponent<BoxCollider2D>())
                {
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }
                if (gameObject.GetComponent<KeyItemSpawn>())
                {
                    if(gameObject.GetComponent<Animator>())
                    gameObject.GetComponent<Animator>().enabled = (false);
                    gameObject.GetComponent<KeyItemSpawn>().enabled = false;
                    MoveKeyItemToPosition();
                }
                else
                {

                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
                StartCoroutine(playSoundThenDie());
            }

        }
    }

    public void MoveKeyItemToPosition()
    {
        // Without a PanToSpot component a key item stays where it was, still visible, until it is
        // destroyed.
        if (gameObject.GetComponent<PanToSpot>())
        {
            PanToSpot temp = gameObject.GetComponent<PanToSpot>();
            switch (gameObject.GetComponent<KeyItemSpawn>().itemID)
            {
                case 1:
                    {
                        // Item 1 is shrunk to 90% and then narrowed to 60% width, e.g. scale
                        // (1,1,1) becomes (0.54,0.9,0.9).
                        transform.localScale = transform.localScale * .9f;
                        transform.localScale = new Vector3(transform.localScale.x * .6f, transform.localScale.y, transform.localScale.z);
                        temp.endPos = GameObject.Find("KeyItemIndicator0");
                        break;
                    }
                case 2:
                    {
                        temp.endPos = GameObject.Find("KeyItemIndicator1");
                        break;
                    }
                case 3:
                    {
                        temp.endPos = GameObject.Find("KeyItemIndicator2");
                        break;
                    }
            }
            // IDs other than 1 to 3 keep PanToSpot's existing endPos but still enable it.
            temp.enabled = true;


        }
    }

    IEnumerator playSoundThenDie()
    {
        // The sound is parented to this object, so it is destroyed along with it after 3 seconds.
        Instantiate(audioPrefab.GetComponent<AudioSource>(), transform);
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
