/*
 * Works as a pressure switch: when the Player-tagged object enters with at least keyItemsRequired
 * items collected, it shows the on sprite, plays its sound and deactivates the door.
 */
using UnityEngine;

public class PlayerButtonActivate : MonoBehaviour
{
    public Sprite buttonOn;
    public Sprite buttonOff;

    public GameObject door;
    public int keyItemsRequired;

    private void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = buttonOff;
    }

    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && collision.gameObject.GetComponent<HasKeyItem>().itemsCollected >= keyItemsRequired)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = buttonOn;
            gameObject.GetComponent<AudioSource>().Play();
            door.SetActive(false);
        }
    }
}
