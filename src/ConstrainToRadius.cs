using UnityEngine;

/// <summary>
/// Constrains a child GameObject within a circle of its parent, using local position information.
/// </summary>
public class ConstrainToRadius : MonoBehaviour
{
    public float ConstraintRadius;
    public float MyRadius;
	
	// Update is called in Unity loop
    protected virtual void LateUpdate ()
	{
        float constraintMinusMyRadius = ConstraintRadius - MyRadius;
		// Squared lengths are compared, so a square root is taken only when the clamp is needed.
		// For example, with ConstraintRadius 5, MyRadius 1 and position (6,0), the position is
		// pulled back to (4,0).
		float maxMagnitude = constraintMinusMyRadius * constraintMinusMyRadius;
		float magnitude = transform.localPosition.sqrMagnitude;
		
        if (magnitude > maxMagnitude)
        {
            Vector3 lPos = transform.localPosition / Mathf.Sqrt(magnitude);
            transform.localPosition = lPos * (constraintMinusMyRadius);
        }
    }
}
