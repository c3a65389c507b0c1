using UnityEngine;
using UnityEngine.UI;


// This script can be used to manage minimap key item collection (only when necessary)

public class ShowKeyItemsOnUI : MonoBehaviour {

    public GameObject player;

    void Awake()
    {
        ResetKeyItemStatus();
    }

    /// <summary>
    /// The index is 1-based: 1..3 maps to child 0..2, and any other value is ignored.
    /// </summary>
    public void DisplayKeyItemCollected(int keyItemUIIndex)
    {
        if(keyItemUIIndex > 0 && keyItemUIIndex <=3)
            transform.GetChild(keyItemUIIndex - 1).gameObject.GetComponent<Image>().color = Color.white;
    }

    public void ResetKeyItemStatus()
    {
        // Expects at least three children, each with an Image; black marks an item not yet
        // collected.
        for (int i = 0; i < 3; i++)
        {
            transform.GetChild(i).gameObject.GetComponent<Image>().color = Color.black;
        }
    }
}
