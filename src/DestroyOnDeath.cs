/*
 * Handles an entity whose Health reaches zero. It spawns every death sound and particle prefab at
 * its position. Objects with HasKeyItem are respawned at their checkpoint through delayRespawn;
 * all others are destroyed at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyOnDeath : MonoBehaviour
{
    public Health playerHealth;

    public GameObject[] particles;
	public GameObject[] deathSoundPrefabs;

	bool isDeathCoroutineRunning = false;

	private void Awake()
	{
		// Always replaces any inspector value with the Health on this same object.
		playerHealth = gameObject.GetComponent<Health>();
		
	}

	// Update is called once per frame
	void Update()
    {
        if (playerHealth && playerHealth.health <= 0)
        {
			foreach (GameObject prefab in deathSoundPrefabs)
			{
				// While the respawn coroutine runs, health is still 0 each frame; this flag keeps
				// the effects from spawning again during the delay.
				if (isDeathCoroutineRunning == false)
				{
					Instantiate(prefab, transform.position, Quaternion.identity);
				}
			}

			foreach (GameObject particle in particles)
			{
				if (isDeathCoroutineRunning == false)
				{
					Instantiate(particle, transform.position, Quaternion.identity);
				}
			}
			
			if (GetComponent<HasKeyItem>())
			{
				if(isDeathCoroutineRunning == false)
				StartCoroutine(delayRespawn(.5f));
			}
			else
			{
				

				Destroy(this.gameObject);
			}
			
        }
    }

	/// <summary>
	/// Hides the sprite and trail and turns off the box collider for the delay, then respawns at
	/// the checkpoint and shows the dead-mode text. It restores the collider and sprite but leaves
	/// the trail hidden. Health becomes 1 so Update stops treating the object as dead.
	/// </summary>
	IEnumerator delayRespawn(float delay)
	{
		isDeathCoroutineRunning = true;

			transform.Find("Player Sprite").gameObject.SetActive(false);
			transform.Find("Trail").gameObject.SetActive(false);

			gameObject.GetComponent<BoxCollider2D>().enabled = (false);

			yield return new WaitForSeconds(delay);

			gameObject.GetComponent<PlayerCheckPointTracker>().checkpointRef.GetComponent<CheckPoint>().respawnPlayer();

			GameObject.Find("StrawBilly Manager").GetComponent<UITextDisplay>().SetStateToDeadMode();

			gameObject.GetComponent<BoxCollider2D>().enabled = (true);
			transform.Find("Player Sprite").gameObject.SetActive(true);
			GetComponent<Health>().health = 1;

		isDeathCoroutineRunning = false;
	}
}
