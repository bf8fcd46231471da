/*
 * On start, scales its object to full size over 0.4 s with a bounce.
 */
using UnityEngine;

public class CountAnim : MonoBehaviour
{
    private void Start()
    {
        LeanTween.scale(gameObject, Vector3.one, .4f).setEaseOutBounce();
    }
}
