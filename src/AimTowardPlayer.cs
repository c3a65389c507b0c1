/*
 * Each frame, turns this object about z so its x axis points at the player, which is read once in
 * Awake from ManageGame.
 */
using UnityEngine;

public class AimTowardPlayer : MonoBehaviour
{
    [HideInInspector] public GameObject player;
    private GameObject gameManager;

    void Awake()
    {
        //Finding the player to aim toward
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        player = gameManager.GetComponent<ManageGame>().player;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 playerPosition = player.transform.position - transform.position;
        Vector3 playerPositionNormalized = playerPosition.normalized;
        // Atan2 takes y then x, so a player straight above gives 90 degrees.
        float angle = Mathf.Atan2(playerPositionNormalized.y, playerPositionNormalized.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0,0,angle);
    }
}
