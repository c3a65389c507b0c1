using UnityEngine;
using UnityEngine.SceneManagement;
//following script is used to trigger camera at the start of play menu

public class TapToStart : MonoBehaviour
{
    public GameObject audioPrefab;

    public string nextScene;

    void Update()
    {
        // Any touch, held or new, counts as a tap, but mouse input only on the frame the left
        // button goes down.
        if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
        {
            // The audio object is created just before the load, leaving it to survive the scene
            // change on its own.
            Instantiate(audioPrefab);
            SceneManager.LoadScene(nextScene);
        }
    }

}
