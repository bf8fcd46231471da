/*
 * Hides this arrow when the player-tagged collider enters; GameManager re-enables it at the next
 * finish.
 */
using UnityEngine;

public class DisableParkArrow : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag(Constants.PLAYER_TAG))
        {
            this.gameObject.SetActive(false);
        }

    }
}
