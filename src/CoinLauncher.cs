/*
 * Drives the credits scene. Start begins a coroutine that throws bursts of coins every five
 * seconds, and Update lets the credits roll scroll only while the StrawBilly Manager's
 * UITextDisplay state is -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinLauncher : MonoBehaviour
{

    public GameObject coinPrefab;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(spawnCoins());
    }

    // Update is called once per frame
    void Update()
    {
        // Three scene searches run every frame; the roll's CreditsMove is switched each frame
        // rather than once.
        if(GameObject.Find("StrawBilly Manager").GetComponent<UITextDisplay>().GetState() == -1)
        {
            GameObject.Find("Credits Roll").GetComponent<CreditsMove>().enabled = true;
        }
        else
        {
            GameObject.Find("Credits Roll").GetComponent<CreditsMove>().enabled = false;
        }
    }

    public IEnumerator spawnCoins()
    {
        // At most 100 bursts, one every 5 seconds, so launching stops after about 500 seconds.
        for (int i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(5);
            // The integer Range excludes its upper bound, giving 5 to 9 coins per burst.
            int totalCoins = Random.Range(5, 10);

            GetComponent<AudioSource>().Play();
            for (int j = 0; j < totalCoins; j++)
            {
                // Coins are spread up to 20 units either side horizontally, with a random tilt,
                // and pushed along this object's right axis.
                Vector3 spawnPosition = transform.position + new Vector3(Random.Range(-20f, 20), 0f, 0f);
                GameObject temp = Instantiate(coinPrefab, spawnPosition, Quaternion.Euler(0, 0, Random.Range(-180, 180)));
                temp.GetComponent<Rigidbody2D>().AddForce(transform.right * 100);
            }
        }

    }
}
