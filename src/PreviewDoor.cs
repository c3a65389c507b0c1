using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PreviewDoor : MonoBehaviour
{
    public GameObject previewDoor;
    public bool hasPanned = false;

    void Start()
    {
    }

    void Update()
    {
        // The button opens the door by deactivating it; the preview then runs once, with the
        // camera follow turned off so it does not fight the pan.
        if (!previewDoor.activeSelf && !hasPanned)
        {
            hasPanned = true;
            Camera.main.GetComponent<CameraManager>().enabled = false;
            StartCoroutine(doorPanCamera());
        }
    }

    void LateUpdate()
    {
        
    }


    /// <summary>
    /// Coroutine that pans the main camera to the door and back, then hands control to
    /// CameraManager and starts the countdown on this object.
    /// </summary>
    IEnumerator doorPanCamera()
    {
        // wait for door open time
        yield return new WaitForSeconds(0.4f);

        // pan to look at door.

        Vector3 doorPosition = previewDoor.transform.position;
        Vector3 camPositionStart = Camera.main.transform.position;
        // Keeps the camera's own depth so the door stays in view.
        doorPosition.z = camPositionStart.z;

        float i = 0.1f;
        // Steps of 0.01 starting at 0.1 give about 90 frames of interpolation, each at least 0.006
        // seconds apart.
        while (i <= 1)
        {
            Camera.main.transform.position = Vector3.Lerp(camPositionStart, doorPosition, i);
            yield return new WaitForSeconds(0.006f);
            i += 0.01f;
        }

        yield return new WaitForSeconds(1.2f);


        // then reset.
        i = 1f;
        while (i > 0f)
        {
            Camera.main.transform.position = Vector3.Lerp(camPositionStart, doorPosition, i);
            yield return new WaitForSeconds(0.006f);
            i -= 0.01f;
        }

        // The camera manager is re-enabled only after the pan back finishes, so it does not fight
        // the lerp.
        Camera.main.GetComponent<CameraManager>().enabled = true;
        gameObject.GetComponent<CountdownTime>().beginCountdown = true;

    }

}
