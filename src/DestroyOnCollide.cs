/*
 * Flags any 2D collision and destroys the object in LateUpdate, after that frame's Update calls
 * have run.
 */
using UnityEngine;

public class DestroyOnCollide : MonoBehaviour
{
    bool destroyDuringLateUpdate;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        destroyDuringLateUpdate = true;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if(destroyDuringLateUpdate)
            Destroy(gameObject);
    }
}
