/*
 * Keeps a door's UI text in step with how many key items the Player-tagged object holds against
 * the count required by the button's PlayerButtonActivate. It hides all child objects once three
 * are collected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DisableDoorText : MonoBehaviour
{
    public GameObject player;
    public GameObject button;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    
    public void Update()
    {
        //Set the UI to update the number of objects left to collect
        int keyItemsCollected = player.GetComponent<HasKeyItem>().itemsCollected;
        int keyItemsRequired = button.GetComponent<PlayerButtonActivate>().keyItemsRequired;

        if (keyItemsCollected < keyItemsRequired)
        {
            // One missing part uses the singular wording; for example, 2 required and 1 collected
            // shows 1 BOMB PART.
            if ((keyItemsRequired - keyItemsCollected) == 1)
            {
                GetComponent<Text>().text = "YOU NEED:\n" + "  " + (keyItemsRequired - keyItemsCollected).ToString() + " BOMB PART TO \n CONTINUE";

            }
            else
            {
                GetComponent<Text>().text = "YOU NEED:\n" + "  " + (keyItemsRequired - keyItemsCollected).ToString() + " BOMB PARTS TO \n CONTINUE";

            }
        }
        else
        {
            GetComponent<Text>().text = "\nDOOR UNLOCKED";

        }
        

        //Deactivating the UI after 3 key items has been given
        if (player.GetComponent<HasKeyItem>().itemsCollected >= 3)
        {
            // The cutoff of three is fixed here and does not read keyItemsRequired.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    
}
