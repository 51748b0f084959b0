/*
 * Rotates by speed degrees per axis each physics step while isRotating is set, so the rate follows
 * the fixed timestep rather than frame rate.
 */
using UnityEngine;

public class SC_Rotation : MonoBehaviour
{
    public Vector3 speed = Vector3.up;
    public bool isRotating = true;

    void FixedUpdate()
    {
        if (isRotating)
        {
            // Rotate by the determined speed
            transform.Rotate(speed);
        }

        else
        {
            transform.Rotate(new Vector3(0f, 0f, 0f));
        }
    }
}
