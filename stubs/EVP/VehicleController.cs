// Stand-in for the EVP vehicle-physics controller, not its code: the car's inputs, and the casts
// the chase camera makes. There is no physics world here, so a cast hits nothing.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float steerInput;
        public float throttleInput;
        public float brakeInput;
        public float handbrakeInput;

        // Nothing is hit, so the whole distance is free.
        public float SphereRaycastOthers(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask) => maxDistance;

        // Nothing is hit, so the end point is reached.
        public Vector3 RaycastOthers(Vector3 from, Vector3 to, int layerMask) => to;
    }
}
