/*
 * Moves this object toward a screen-space target each frame. Once it is within 0.6 units, or after
 * a 1.5-second coroutine, it credits the key item it carries: the UI indicator shows the item and
 * the matching hasKeyItem flag on the player is set. The object is then destroyed.
 */
using System.Collections;
using UnityEngine;

// The whole point of this 'bee' particle is to spawn in at the key item location,
// then behave in a straight line motion until it hits the keyitemsindicator object.


public class PanToSpot : MonoBehaviour
{
    public float moveSpeed = 1f;
    private float totalTime = 0.5f;
    public GameObject endPos;
    private bool isEnding = false;

    private void Start()
    {
        
    }

    void Update()
    {
        // isEnding makes the timeout coroutine start only once.
        if (!isEnding)
        {
            StartCoroutine(MissOverride());
        }
        Destroy(gameObject.GetComponent<ParticleSystem>());
        // endPos's position is treated as a screen point and converted to world space before the
        // offset is taken.
        Vector2 directionToRun = Camera.main.ScreenToWorldPoint(endPos.transform.position) - transform.position;

        // 0.6 is the arrival distance; once closer than that, the item is credited at once.
        if (directionToRun.magnitude > 0.6f)
        {
            transform.Translate(directionToRun.normalized * Time.deltaTime * moveSpeed);
        }
        else
        {
            MakeKeyItemCount();
            Destroy(gameObject);
        }
    }

    private IEnumerator MissOverride()
    {
        isEnding = true;
        yield return new WaitForSeconds(1.5f);
        MakeKeyItemCount();
        Destroy(gameObject);
    }

    private void MakeKeyItemCount()
    {
        // Objects without KeyItemSpawn are destroyed without crediting anything; IDs other than 1
        // to 3 are logged but change nothing.
        if (gameObject.GetComponent<KeyItemSpawn>())
        {
            int id = gameObject.GetComponent<KeyItemSpawn>().itemID;

            GameObject player = GameObject.Find("GameManager").GetComponent<ManageGame>().player;

            GameObject keyItemsIndicator = GameObject.Find("KeyItemsIndicator");
            Debug.Log("key item gained! " + id);

            if (id == 1)
            {
                keyItemsIndicator.GetComponent<ShowKeyItemsOnUI>().DisplayKeyItemCollected(1);
                player.GetComponent<HasKeyItem>().hasKeyItem1 = true;
            }
            else if (id == 2)
            {
                keyItemsIndicator.GetComponent<ShowKeyItemsOnUI>().DisplayKeyItemCollected(2);
                player.GetComponent<HasKeyItem>().hasKeyItem2 = true;
            }
            else if (id == 3)
            {
                keyItemsIndicator.GetComponent<ShowKeyItemsOnUI>().DisplayKeyItemCollected(3);
                player.GetComponent<HasKeyItem>().hasKeyItem3 = true;
            }
        }
    }
}
