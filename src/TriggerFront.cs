using UnityEngine;

/// <summary>
/// On the car's front point: isColliding while the point is inside the parking bay.
/// </summary>
public class TriggerFront : MonoBehaviour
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
