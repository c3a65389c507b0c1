/*
 * Draws the player's health as a ring of petals. One petal per point of max health is spawned
 * around this object, and each frame the petals below current health are shown while the rest are
 * hidden. If the player object disappears, the next Player-tagged object found gets a fresh ring,
 * because its max health may differ.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealthBarManager : MonoBehaviour
{
    [SerializeField] private List<GameObject> petals = new List<GameObject>();
    private Health healthScript;
    private GameObject player;
    public GameObject petalPrefab;
    private int currentHealthLogged = 0;
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        healthScript = player.GetComponent<Health>();
        currentHealthLogged = healthScript.maxhealth;
        MakePetals(currentHealthLogged);
    }

    void Update()
    {
        if (!player)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            if (player)
            {
                healthScript = player.GetComponent<Health>();
                currentHealthLogged = healthScript.maxhealth;
                ClearPetals();
                MakePetals(currentHealthLogged);
            }
        }
        else
        {
            for (int i = 0; i < petals.Count; i++)
            {
                // Example: with 3 petals and health 1, only petal 0 stays active.
                if (i < healthScript.health) { petals[i].SetActive(true); }
                else { petals[i].SetActive(false); }
            }
        }
    }

    private void ClearPetals()
    {
        // Removes the petals from the list and from the scene.
        foreach (GameObject petal in petals.ToArray()) { petals.Remove(petal); Destroy(petal); }
    }

    private void MakePetals(int number)
    {
        // Petals are spaced 360/number degrees apart, so 4 petals sit at 0, 90, 180 and 270
        // degrees; a number of zero makes no petals.
        float petalAngle = 360f / number;
        for (int i = 0; i < number; i++)
        {
            GameObject thisPetal = Instantiate(petalPrefab, transform.position, Quaternion.Euler(0f, 0f, petalAngle * i));
            thisPetal.transform.SetParent(gameObject.transform);
            petals.Add(thisPetal);
        }
    }
}
