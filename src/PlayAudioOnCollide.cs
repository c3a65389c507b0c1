using UnityEngine;

public class PlayAudioOnCollide : MonoBehaviour
{
    public GameObject[] audioSourcePrefabs; // array so can make multiples as needed.
    /// <summary>
    /// Spawns one audio object per prefab at this position on every contact.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        foreach (GameObject prefab in audioSourcePrefabs)
        {
            Instantiate(prefab, transform.position, Quaternion.identity);
        }
    }
}
