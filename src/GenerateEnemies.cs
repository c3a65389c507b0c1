using UnityEngine;

// script attached to 3 boss objects.
// this one generates at a certain rate in seconds.

public class GenerateEnemies : MonoBehaviour
{
    // assigned in prefab.
    public GameObject enemyPrefab;

    public GameObject[] audioPrefabs;

    public float generationRateSeconds = 2f;

    [SerializeField] private float generationClock = 0f;

    private void Update()
    {
        // Clock starts at 0, so the first enemy spawns on the first frame.
        if (generationClock <= 0f)
        {
            // Enemies are parented to this object, so they move and are destroyed with it.
            Instantiate(enemyPrefab, gameObject.transform);
            foreach (GameObject audioObj in audioPrefabs)
            {
                Instantiate(audioObj, gameObject.transform.position, Quaternion.identity);
            }
            // Resets to the full interval; the decrement below runs the same frame.
            generationClock = generationRateSeconds;
        }
        generationClock -= Time.deltaTime;
    }
}
