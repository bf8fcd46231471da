// Stand-in for the ToJ UI mask effect, not its code: no renderer, so it only keeps whether masking
// is on.
using UnityEngine;

namespace ToJ
{
    public class Mask : MonoBehaviour
    {
        public bool IsMaskingEnabled;
    }
}
