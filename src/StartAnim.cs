/*
 * Pulses the attached text's alpha to 1 and back, endlessly, one second each way.
 */
using UnityEngine;

public class StartAnim : MonoBehaviour
{
    RectTransform rect;

    void Start()
    {
        rect = GetComponent<RectTransform>();
        LeanTween.textAlpha(rect, 1, 1).setLoopPingPong();
    }


}
