/*
 * Holds a reference to a checkpoint object; nothing in this class reads or sets it.
 */
using UnityEngine;

public class PlayerCheckPointTracker : MonoBehaviour
{
    public GameObject checkpointRef;
}
