/*
 * When the car hits an obstacle-tagged object, it sets GameManager.isCarHit, which GameOver polls.
 */
using UnityEngine;

public class CarCollision : MonoBehaviour
{
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag(Constants.OBSTACLE_TAG))
        {
            GameManager.instance.isCarHit = true;
        }


    }

}
