using UnityEngine;

/// <summary>
/// Main camera follow: keeps the camera on the player's x and y every frame, at the camera's own z.
/// </summary>
public class CameraManager : MonoBehaviour
{
    private GameObject gameManager;
    private GameObject player;

    // LateUpdate runs after the player has moved this frame
    void LateUpdate()
    {
        // The player is fetched lazily from ManageGame, which covers a player that is not yet
        // assigned.
        if (!player)
        {
            gameManager = GameObject.FindGameObjectWithTag("GameManager");
            player = gameManager.GetComponent<ManageGame>().player;
        }
        else
        {
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
        }
    }
}
