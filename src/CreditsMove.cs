using UnityEngine;

/// <summary>
/// Moves up a fixed amount every frame, so the scroll speed depends on the frame rate.
/// </summary>
public class CreditsMove : MonoBehaviour
{
    public float speed = .025f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position += Vector3.up * speed;
    }
}
