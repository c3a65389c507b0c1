/*
 * Counts the key items the player touches. itemsCollected rises here, while PanToSpot sets the
 * three hasKeyItem flags when an item reaches the UI indicator.
 */
using UnityEngine;

public class HasKeyItem : MonoBehaviour
{
    public bool hasKeyItem1 = false;
    public bool hasKeyItem2 = false;
    public bool hasKeyItem3 = false;

    public int itemsCollected;

    public GameObject audioPrefab;

    private GameObject keyItemsIndicator;
    

    private void Awake()
    {
        keyItemsIndicator = GameObject.Find("KeyItemsIndicator");
    }


    private void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 11 && collision.gameObject.GetComponent<KeyItemSpawn>() && collision.gameObject.GetComponent<KeyItemSpawn>().isKeyItemGettable)
        {
            itemsCollected++;
            Instantiate(audioPrefab);
            // Clearing the flag makes later triggers on the same item skip it, so each item counts
            // once.
            collision.gameObject.GetComponent<KeyItemSpawn>().isKeyItemGettable = false;
        }
    }
}
