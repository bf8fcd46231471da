/*
 * Places a chase camera behind the player car every frame. Tps builds a target rotation from the
 * car's heading plus the orbit angles, or a 180° turn when MobileDrag.nextCamIndex is 1, then
 * eases toward it. It sets the distance, height, pitch and roll from the car's speed and sideways
 * velocity, and eases the pivot's collision offsets back to zero. Next it sphere-casts from the
 * car toward the camera and moves the camera in front of anything hit. Orbit then applies drag
 * input, which the next Tps call reads. Initialize must run first, because Tps uses the car,
 * rigidbody and drag references it finds.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public EVP.VehicleController playerCar;
    Rigidbody playerRigid;
    private float playerSpeed;

    public Camera cam;
    public GameObject pivot;

    internal float orbitX;
    internal float orbitY;
    private float orbitResetTimer;
    public float minOrbitY = -20f;
    public float maxOrbitY = 80f;
    public float orbitXSpeed = 7.5f;
    public float orbitYSpeed = 5f;

    Quaternion currentRotation = Quaternion.identity;
    Quaternion wantedRotation = Quaternion.identity;

    internal float targetFieldOfView = 60f;

    float currentHeight;
    float wantedHeight;

    Vector3 targetPosition = Vector3.zero;

    public float TPSDistance = 6f;
    public float TPSHeight = 2f;
    public float TPSHeightDamping = 10f;

    public float TPSRotationDamping = 5f;

    float TPSTiltAngle;
    public float TPSTiltMaximum = 15f;
    public float TPSTiltMultiplier = 2f;
    public float TPSPitchAngle = 7f;
    public float TPSYawAngle;
    public float TPSMinimumFOV = 50f;
    public float TPSMaximumFOV = 70f;

    public bool TPSFreeRotation = false;

    Vector3 collisionPos = Vector3.zero;
    Quaternion collisionRot = Quaternion.identity;
    float index;

    /// <summary>
    /// -5 has every bit set except bit 2, so the cast hits every layer except layer 2.
    /// </summary>
    public LayerMask collisionMask = -5;

    /// <summary>
    /// Lifts the cast origin slightly above the car's pivot.
    /// </summary>
    Vector3 upVector = new Vector3(0f, 0.2f, 0f);

    Camera m_camera;
    MobileDrag m_drag;
    private void Start()
    {
        Initialize();
    }
    /// <summary>
    /// Finds the car, its rigidbody, the child camera and the MobileDrag object in the scene; the
    /// pivot is the camera's own GameObject.
    /// </summary>
    private void Initialize()
    {
        m_camera = transform.GetComponentInChildren<Camera>();
        m_drag = FindObjectOfType<MobileDrag>();
        playerCar = FindObjectOfType<EVP.VehicleController>();
        playerRigid = playerCar.GetComponent<Rigidbody>();
        cam = transform.GetComponentInChildren<Camera>();
        pivot = m_camera.gameObject;
        Debug.Log("Init RCC " + playerCar.transform.position);
    }
    /// <summary>
    /// Clears tilt, collision offsets and orbit angles, detaches the rig from any parent and starts
    /// the field of view at its maximum.
    /// </summary>
    public void Reset()
    {
        TPSTiltAngle = 0f;

        collisionPos = Vector3.zero;
        collisionRot = Quaternion.identity;

        cam.transform.localPosition = Vector3.zero;
        cam.transform.localRotation = Quaternion.identity;

        pivot.transform.localPosition = collisionPos;
        pivot.transform.localRotation = collisionRot;

        orbitX = 0f;
        orbitY = 0f;

        cam.orthographic = false;

        transform.SetParent(null);
        targetFieldOfView = TPSMaximumFOV;
    }
    void Update()
    {
        Tps(transform);
    }
    public void Tps(Transform self)
    {
        // Converts m/s to km/h; 25 m/s gives 90, and Orbit compares this value too.
        playerSpeed = playerRigid.velocity.magnitude * 3.6f;

        wantedRotation = playerCar.transform.rotation * Quaternion.AngleAxis(orbitX, Vector3.up);

        if (m_drag.nextCamIndex == 1)
        {
            wantedRotation = wantedRotation * Quaternion.AngleAxis(180,Vector3.up);
        }
        else
        {
            wantedRotation = wantedRotation * Quaternion.AngleAxis(orbitY, Vector3.right);
        }


        wantedHeight = playerCar.transform.position.y + TPSHeight;
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, TPSHeightDamping * Time.fixedDeltaTime);

        // For the first second of play the rotation snaps to the target instead of easing from
        // identity.
        if (Time.time > 1.0f)
            currentRotation = Quaternion.Lerp(currentRotation, wantedRotation, TPSRotationDamping * Time.deltaTime);
        else
            currentRotation = wantedRotation;

        // Example: 5 m/s of sideways local velocity clamps to -1, giving -15; t = 5/50 = 0.1, so
        // the tilt is -1.5, then -3 after the multiplier.
        TPSTiltAngle = Mathf.Lerp(0f, TPSTiltMaximum * Mathf.Clamp(-playerCar.transform.InverseTransformDirection(playerRigid.velocity).x, -1f, 1f), (Mathf.Abs(playerCar.transform.InverseTransformDirection(playerRigid.velocity).x) / 50f));
        TPSTiltAngle *= TPSTiltMultiplier;

        targetPosition = playerCar.transform.position;
        // The distance and height shrink with speed. At 50 km/h t is 0.5, the factor is 0.875 and
        // the distance is 5.25; Lerp clamps t, so at 100 km/h and above the factor stays 0.75.
        targetPosition -= (TPSFreeRotation ? self.rotation : currentRotation) * Vector3.forward * (TPSDistance * Mathf.Lerp(1f, .75f, (playerRigid.velocity.magnitude * 3.6f / 100f)));
        targetPosition += Vector3.up * (TPSHeight * Mathf.Lerp(1f, .75f, (playerRigid.velocity.magnitude * 3.6f / 100f)));

        self.position = targetPosition;



        // Slides the camera sideways by a tenth of the tilt, so a tilt of -3 moves it toward x =
        // -0.3.
        cam.transform.localPosition = Vector3.Lerp(cam.transform.localPosition, new Vector3(TPSTiltAngle / 10f, 0f, 0f), Time.deltaTime * 3f);

        self.LookAt(playerCar.transform);

        // Roll is the negated, clamped tilt plus TPSYawAngle, so a tilt of -3 gives a roll of 3 +
        // TPSYawAngle.
        self.eulerAngles = new Vector3(currentRotation.eulerAngles.x + (TPSPitchAngle * Mathf.Lerp(1f, .75f, (playerRigid.velocity.magnitude * 3.6f / 100f))), self.eulerAngles.y, -Mathf.Clamp(TPSTiltAngle, -TPSTiltMaximum, TPSTiltMaximum) + TPSYawAngle);

        //Collision
        collisionPos = Vector3.Lerp(collisionPos, Vector3.zero, Time.unscaledDeltaTime * 5f);

        // While time is paused the rotation offset holds. The position offset above uses unscaled
        // time, so it keeps easing.
        if (Time.deltaTime != 0f)
            collisionRot = Quaternion.Lerp(collisionRot, Quaternion.identity, Time.deltaTime * 5f);

        pivot.transform.localPosition = Vector3.Lerp(pivot.transform.localPosition, collisionPos, Time.deltaTime * 10f);
        pivot.transform.localRotation = Quaternion.Lerp(pivot.transform.localRotation, collisionRot, Time.deltaTime * 10f);

        // index is never changed, so the cosine adds a constant 5.
        targetFieldOfView = Mathf.Lerp(TPSMinimumFOV, TPSMaximumFOV, Mathf.Abs(playerSpeed) / 150f);
        // At 75 km/h the base is Lerp(50, 70, 0.5) = 60, and 65 after this line.
        targetFieldOfView += 5f * Mathf.Cos(index);

        if (playerCar != null)
        {
            if (m_camera != null)
            {
                Vector3 origin = playerCar.transform.position + upVector;
                Vector3 dir = self.position - playerCar.transform.position;
                Vector3 rayDirection = dir.normalized;

                float distanceToSubject = (dir.magnitude - m_camera.nearClipPlane);

                // Sphere radius: with a near plane of 0.3 and a 60° field of view, 0.3·tan 30° ≈
                // 0.173, plus 0.1 gives ≈ 0.273.
                float cameraFOVangleBias = m_camera.nearClipPlane * Mathf.Tan(m_camera.fieldOfView * (1f / 2f * Mathf.Deg2Rad)) + 0.1f;

                // The result is used as the distance along the ray from the raised origin, so the
                // camera lands at or before whatever blocks the view.
                float distanceFromCamera = playerCar.SphereRaycastOthers(origin, rayDirection, cameraFOVangleBias, distanceToSubject, collisionMask);

                self.position = origin + (rayDirection * distanceFromCamera);
            }
            else
            {
                self.position = playerCar.RaycastOthers(playerCar.transform.position, self.position, collisionMask);
            }
        }

        Orbit();
    }
    /// <summary>
    /// Returns the current position if time is stopped, delta is not a finite non-zero number, or
    /// any input vector is zero. Otherwise it decays the offset from the target by exp(-t).
    /// </summary>
    Vector3 SmoothApproach(Transform self, Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float delta)
    {
        if (Time.timeScale == 0f || float.IsNaN(delta) || float.IsInfinity(delta) || delta == 0f || pastPosition == Vector3.zero || pastTargetPosition == Vector3.zero || targetPosition == Vector3.zero)
        {
            return self.position;
        }

        float t = Time.deltaTime * delta + .00001f;
        Vector3 v = (targetPosition - pastTargetPosition) / t;
        Vector3 f = pastPosition - pastTargetPosition + v;

        Vector3 smoothedPos = targetPosition - v + f * Mathf.Exp(-t);

        if (smoothedPos != Vector3.negativeInfinity && smoothedPos != Vector3.positiveInfinity && smoothedPos != Vector3.zero)
        {
            return smoothedPos;
        }
        else
        {
            return self.position;
        }
    }

    void Orbit()
    {
        orbitY = Mathf.Clamp(orbitY, minOrbitY, maxOrbitY);

        // The timer only grows while the car moves over 10 km/h with the view turned more than 1°.
        // Once it reaches 2 s at speed, both angles snap back and the timer clears.
        if (playerSpeed > 10f && Mathf.Abs(orbitX) > 1f)
            orbitResetTimer = orbitResetTimer + Time.deltaTime;
        if (playerSpeed > 10f && orbitResetTimer >= 2f)
        {
            orbitX = 0f;
            orbitY = 0f;

            orbitResetTimer = 0f;
        }

        // Drag input adds to the yaw and subtracts from the pitch; the pitch is clamped at the
        // start of the next call.
        orbitX = orbitX + m_drag.orbitX * orbitXSpeed * .02f;
        orbitY = orbitY - m_drag.orbitY * orbitYSpeed * .02f;
    }


}
