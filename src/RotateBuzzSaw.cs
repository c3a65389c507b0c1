/*
 * Spins rotationSpeed degrees about z per frame, not per second.
 */
using UnityEngine;

public class RotateBuzzSaw : MonoBehaviour
{
    public float rotationSpeed = 1.0f;
    private void Update()
    {
        transform.Rotate(0, 0, rotationSpeed);
    }
}
