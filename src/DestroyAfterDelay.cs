using UnityEngine;

/// <summary>
/// Destroys this object once lifetimeDuration seconds have counted down, but only while
/// isTimerActive is set.
/// </summary>
public class DestroyAfterDelay : MonoBehaviour
{
    public bool isTimerActive;
    public float lifetimeDuration;
    //Be very careful about ever modifying this value
    [SerializeField] private float lifetimeClock;
    private void Awake()
    {
        // The clock starts from lifetimeDuration, so later edits to lifetimeDuration do not change
        // a running clock.
        lifetimeClock = lifetimeDuration;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTimerActive)
        {
            // The check comes before the decrement, so destruction happens on the frame after the
            // clock reaches zero or below.
            if (lifetimeClock <= 0)
            {
                Destroy(gameObject);
                return;
            }

            lifetimeClock -= Time.deltaTime;
        }
    }
}
