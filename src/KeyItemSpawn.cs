using UnityEngine;

public class KeyItemSpawn : MonoBehaviour
{
    public Sprite keyItemSprite;

    // set when pickup is made on level 1, so that the key item cannot be pickedup later. at home base first.
    public bool isKeyItemGettable = false;

    public int itemID; // assigned in prefab.

    private GameObject player;

    private void Start()
    {
    }
    private void Update()
    {
        // On the first frame the player reference is fetched and the item becomes gettable.
        if (!player)
        {
            GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
            player = gameManager.GetComponent<ManageGame>().player;
            isKeyItemGettable = true;
        }

        // Visibility follows gettability every frame, so a collected item hides itself.
        if (isKeyItemGettable)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
