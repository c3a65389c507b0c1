using UnityEngine;


// This script is used to modify the center of mass for sticky-terrain 2D objects (mainly used for Wandering Bot or McEye)
public class SetCenterOfMass : MonoBehaviour {

    public Vector2 centerOfMass; //the offset needed from player origin/pivot

    void Awake()
    {
        // The offset is in the body's local space, relative to its pivot.
        GetComponent<Rigidbody2D>().centerOfMass = centerOfMass;
    }

}
