/*
 * Holds hit points, which Awake resets to maxhealth; Damage subtracts and clamps the result at
 * zero.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public int health = -1;
    public int maxhealth = 1;

    private void Awake()
    {
        health = maxhealth;
    }

    public void Damage(int dmg)
    {
        health -= dmg;
        if (health < 0) { health = 0; }
    }
}
