/*
 * Moves entityTransform back and forth on the x axis between the left and right marker transforms.
 * ChangeDirection records which way it is heading.
 */
using UnityEngine;

public class RoamingSimple : MonoBehaviour
{
    public Transform roamPositionLeftTransform;
    public Transform entityTransform;
    public Transform roamPositionRightTransform;

    private bool ChangeDirection = false;


    public float moveSpeed = 5f;

    // Update is called once per frame
    void Update()
    {
        if (entityTransform)
        {
            // False means heading left; the flag flips once the entity's world x passes the
            // matching marker.
            if(ChangeDirection == false) {
                // At speed 5 and 60 fps the entity moves about 0.083 units per frame. It can end a
                // little past a marker before turning.
                if (entityTransform.position.x > roamPositionLeftTransform.position.x)
                {
                    //Move from Right to Left
                    entityTransform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
                }
                else
                {
                    // The frame that flips the direction makes no move.
                    ChangeDirection = (!ChangeDirection);
                }
            }
            else
            {
                // Translate moves along the entity's own axes while these checks use world x, so
                // the two agree only when the entity is not rotated.
                if (entityTransform.position.x < roamPositionRightTransform.position.x)
                {
                    //MOVE from Left to Right
                    entityTransform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                
                }
                else
                {
                ChangeDirection = (!ChangeDirection);
                }
            }


        }
    }
}
