/*
 * Once the watched entity object is destroyed or unset, adds ScoreToGain to the score on
 * PlayerDataManager and shows it in an optional score particle. It then destroys itself so the
 * award happens once.
 */
using UnityEngine;

public class DestroyEnemyGameObject : MonoBehaviour
{
    //Inspector vars
    public GameObject entityObject;
    public GameObject scoreParticle;
    public float ScoreToGain = 100;


    //Update method
    private void Update()
    {
        // Unity treats a destroyed object as false here, not only null.
        if (!entityObject)
        {
            Debug.Log("I died");
            if (scoreParticle)
            {
                GameObject particle = Instantiate(scoreParticle, transform.position, Quaternion.identity);
                TextParticle tp = particle.GetComponent<TextParticle>();
                tp.scoreNum = ScoreToGain;
            }

            GameObject GO = GameObject.Find("PlayerDataManager");
            if (GO)
            {
                TimeScoreSingleton scoreManager = GO.GetComponent<TimeScoreSingleton>();
                scoreManager.currentScore += ScoreToGain;
            }

            Destroy(gameObject);
        }
        
    }
}
