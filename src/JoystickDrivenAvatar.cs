/*
 * Drives a 2D rigidbody from joystick events. Each event's vector, clamped to length one, becomes
 * the target. FixedUpdate pushes the body along its own up axis by that length and turns it to
 * face the target direction.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class JoystickDrivenAvatar : MonoBehaviour
{
    [SerializeField]
    private JoystickTouch m_joystick = null;
    [SerializeField]
    private float m_acceleration = 0.0f;

    private Transform m_cachedTransform = null;
    private Rigidbody2D m_rigidBody = null;
    private Vector3 m_targetVelocity = Vector3.zero;
    
    void Awake()
    {
        m_rigidBody = GetComponent<Rigidbody2D>();
        m_cachedTransform = transform;
    }

    void Start()
    {
        m_rigidBody.fixedAngle = true;
        m_joystick.DriveStarted += HandleDriveStarted;
        m_joystick.PositionChanged += HandlePositionChanged;
        m_joystick.DriveEnded += HandleDriveEnded;
    }
    void OnDestroy()
    {
        if(m_joystick != null){
            m_joystick.DriveStarted -= HandleDriveStarted;
            m_joystick.PositionChanged -= HandlePositionChanged;
            m_joystick.DriveEnded -= HandleDriveEnded;
        }
    }

    /// <summary>
    /// Multiplying by mass makes the push an acceleration of target length times m_acceleration
    /// regardless of mass; length 0.5 with acceleration 4 gives 2 units per second squared.
    /// </summary>
    void FixedUpdate()
    {
        //Apply Velocity
        m_rigidBody.AddForce(transform.up * m_targetVelocity.magnitude * m_acceleration * m_rigidBody.mass);

        //Point in direction of movement.
        if (m_targetVelocity != Vector3.zero)
        {
            Vector3 dir = m_targetVelocity.normalized;
            float dot = Vector3.Dot(Vector3.up, dir); //Dot Product
            float angle = Mathf.Acos(dot); //Angle between vectors
            // Acos alone gives 0 to 180 degrees; the sign of the left component picks the side, so
            // dir (-1, 0) gives +90 and (1, 0) gives -90, turning up onto dir.
            angle *= Mathf.Sign(Vector3.Dot(Vector3.left, dir));
            m_cachedTransform.localRotation = Quaternion.Euler(0, 0, angle * 180 / Mathf.PI);
        }
    }

    void UpdateTargetVelocity(Vector3 normalizedVector){
        m_targetVelocity = normalizedVector;

        // Vectors longer than one are normalized, so (3, 4) becomes (0.6, 0.8), while shorter ones
        // keep their length.
        if (m_targetVelocity.sqrMagnitude > 1) {
            m_targetVelocity.Normalize ();
        }
    }

    void HandleDriveStarted(object sender, JoystickPositionEventArgs e)
	{
	    UpdateTargetVelocity(e.NormalizedVector);
	}

	void HandlePositionChanged(object sender, JoystickPositionEventArgs e)
	{
        UpdateTargetVelocity(e.NormalizedVector);
	}

	void HandleDriveEnded(object sender, JoystickPositionEventArgs e)
	{
	    UpdateTargetVelocity(e.NormalizedVector);
	}
}
