/*
 * Switches this platform's box collider off when the player is more than one unit below it and
 * back on when more than one unit above. Inside that two-unit band the last state holds, so the
 * player can rise through it and then stand on it.
 */
using UnityEngine;

public class OneSidedPlatform : MonoBehaviour
{
    private bool isPlatformOn = true;

    private GameObject GameManager;
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The collider takes the flag set in the previous frame, since the checks run after this
        // line.
        GetComponent<BoxCollider2D>().enabled = isPlatformOn;
        
        //Getting the game manager
        if (!GameManager)
        {
            GameManager = GameObject.Find("GameManager");
        }
        else if (!player)
        {
            //Getting the player reference
            player = GameManager.GetComponent<ManageGame>().player;
        }
        else
        {
            if (!isPlatformOn)
            {
                CheckTurnOn();
            }
            else
            {
                CheckTurnOff();
            }
        }
    }

    private void CheckTurnOn()
    {
        if (player.transform.position.y > (transform.position.y + 1))
        {
             isPlatformOn = true;
        }
    }

    private void CheckTurnOff()
    {
        if (player.transform.position.y < (transform.position.y - 1))
        {
            isPlatformOn = false;
        }
    }
}
