using UnityEngine;

/// <summary>
/// Drag input for the chase camera: orbitX and orbitY are the pointer's movement since the last
/// frame while it is held, zero otherwise.
/// </summary>
public class MobileDrag : MonoBehaviour
{
    public float orbitX;
    public float orbitY;
    [Tooltip("0:chase view, 1:rear view")]
    public int nextCamIndex;

    private Vector3 lastPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastPosition = Input.mousePosition;
        }

        if (Input.GetMouseButton(0))
        {
            orbitX = Input.mousePosition.x - lastPosition.x;
            orbitY = Input.mousePosition.y - lastPosition.y;
            lastPosition = Input.mousePosition;
        }
        else
        {
            orbitX = 0f;
            orbitY = 0f;
        }
    }

    /// <summary>
    /// The camera button: switches between the chase and the rear view.
    /// </summary>
    public void NextCamera()
    {
        nextCamIndex = nextCamIndex == 0 ? 1 : 0;
    }
}
