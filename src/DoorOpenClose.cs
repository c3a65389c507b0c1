/*
 * Slides the door object down to open or up to close, moving it each frame at doorOpenSpeed units
 * per second until its local y reaches openOffset or zero. OnDoorOpen and OnDoorClose pick the
 * direction.
 */
using UnityEngine;

public class DoorOpenClose : MonoBehaviour
{
    public bool openDoor;
    public bool closeDoor;
    public GameObject door;
    private Transform doorTransform;
    private BoxCollider2D doorBoxCollider;
    public float doorOpenSpeed = 1;
    public float openOffset = -1.6f;
    
    void Awake()
    {
        //Getting the components
        doorTransform = door.transform;
        doorBoxCollider = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        //Opening the door
        if (openDoor)
        {
            // Movement stops once local y is at or below openOffset; with -1.6 and speed 1 it
            // takes about 1.6 seconds from y 0 and can pass the mark by one frame's step.
            if (doorTransform.localPosition.y > openOffset)
            {
                //disable collider
                doorBoxCollider.enabled = false;
                
                //move down
                doorTransform.Translate(Vector3.down * doorOpenSpeed * Time.deltaTime);
            }
            
        }

        //Closing the door
        else if (closeDoor)
        {
            // Local y of zero is the closed rest position; the collider stays off while the door
            // rises and comes back on only when it gets there.
            if (doorTransform.localPosition.y < 0)
            {
                //disable collider
                doorBoxCollider.enabled = false;
                
                //move up
                doorTransform.Translate(Vector3.up * doorOpenSpeed * Time.deltaTime);
            }
            else
            {
                //enable collider once closed
                doorBoxCollider.enabled = true;
            }
        }
        
    }

    public void OnDoorOpen()
    {
        closeDoor = false;
        openDoor = true;
        
        //enable collider
        doorBoxCollider.enabled = true;
    }

    public void OnDoorClose()
    {
        openDoor = false;
        closeDoor = true;
        
        //enable collider
        doorBoxCollider.enabled = true;
    }
}
