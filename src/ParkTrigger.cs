using UnityEngine;

/// <summary>
/// On one of the car's trigger points: T.isColliding while that point is inside the parking bay.
/// </summary>
public class ParkTrigger<T> : MonoBehaviour
{
    public static bool isColliding;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.FINISH_TAG))
        {
            isColliding = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.FINISH_TAG))
        {
            isColliding = false;
        }
    }
}
