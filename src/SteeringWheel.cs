using UnityEngine;

/// <summary>
/// The on-screen wheel: dragging turns it up to its maximum angle either way, and releasing it re-centres it.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
    public float maximumSteeringAngle = 200f;
    float angle;

    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            angle = 0f;
        }
    }

    void OnDrag(Vector2 delta)
    {
        angle = Mathf.Clamp(angle + delta.x, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public float GetInput()
    {
        return angle / maximumSteeringAngle;
    }
}
