using UnityEngine;

/// <summary>
/// Turret that fires a bullet at the player every fireRate seconds while the player is within
/// fireRange.
/// </summary>
public class BulletFire : MonoBehaviour
{
    public GameObject bulletPrefab;
    public GameObject shootSoundPrefab;
    public float fireRate = 1.5f;
    public float bulletSpeed = 400;
    /// <summary>
    /// The timer keeps growing while the player is out of range and only resets after a shot, so
    /// the turret fires at once when the player comes in range.
    /// </summary>
    public float fireTimer;
    public float fireRange = 100;
    private GameObject gameManager;
    private GameObject player;
    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
    }

    private void Update()
    {
        // When the player reference is lost, it is fetched again from ManageGame, which covers a
        // respawned player.
        if (player)
        {
            //Keep track of the cooldown of bullet
            fireTimer += Time.deltaTime;

            //Start firing when it is cool
            if (fireTimer >= fireRate)
            {
                //Getting vector to player from head
                Vector2 playerPosition = player.transform.position - transform.position;
                
                //Shoot if the player is in range
                if (playerPosition.magnitude <= fireRange)
                {
                    //Spawn the sound decoration
                    Instantiate(shootSoundPrefab, transform.position, Quaternion.identity);

                    //Instantiate a bullet
                    Vector2 playerDirection = playerPosition.normalized;

                    //Spawn the bullet
                    GameObject newBullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);
                    // The bullet prefab must carry a Rigidbody2D, because the force is applied to
                    // it directly.
                    Rigidbody2D newBulletRigidbody2d = newBullet.GetComponent<Rigidbody2D>();

                    //Add force to the bullet towards the player
                    newBulletRigidbody2d.AddForce(playerDirection * bulletSpeed);

                    //Reset the timer
                    fireTimer = 0;
                }
            }
        }
        else
        {
            player = gameManager.GetComponent<ManageGame>().player;
        }
        
    }
}
