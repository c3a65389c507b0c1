/*
 * Moves entityTransform through the patrolPoints array in order and wraps back to the first point.
 * Each frame steps toward the current point at moveSpeed.
 */
using UnityEngine;

public class RoamingNPatrolPoints : MonoBehaviour
{

    public Transform entityTransform;

    public Transform[] patrolPoints;
    public float moveSpeed = 5f;
    private int patrolPointIndex;

    // Update is called once per frame
    void Update()
    {
        if (entityTransform)
        {
            // Wrap-around happens before indexing, so after the last point the entity heads back
            // to point 0.
            if (patrolPointIndex >= patrolPoints.Length)
            {
                patrolPointIndex = 0;
            }

            Vector3 vectorToTarget = (patrolPoints[patrolPointIndex].transform.position - entityTransform.position);
            Vector3 direction = vectorToTarget.normalized;
            // Translate is relative to this object's parent transform.
            entityTransform.Translate(direction * moveSpeed * Time.deltaTime, transform.parent);

            // The distance is measured before this frame's step. A point counts as reached within
            // about 0.32 units, since 0.1 is the squared threshold.
            if (vectorToTarget.sqrMagnitude < .1f)
            {
                patrolPointIndex++;
            }
        }
    }
}
