using UnityEngine;

public class AnimateArms : MonoBehaviour
{
    public bool animOverride;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The animator runs only while the root body is moving or an exit sequence forces it on,
        // so the arms freeze in place when the player stands still.
        if(transform.root.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude > 0 || animOverride == true)
        {
            GetComponent<Animator>().enabled = true;
        }
        else
        {
            GetComponent<Animator>().enabled = false;

        }
    }
}
