/*
 * At start sets a random local rotation, up to 360 degrees per axis, keeping only the axes
 * weighted in rotation.
 */
using UnityEngine;

public class SC_RandomDirection : MonoBehaviour
{
    Vector3 direction;
    public Vector3 rotation = Vector3.forward;

    void Start()
    {
        direction = new Vector3(Random.Range(0.0f, 360f), Random.Range(0.0f, 360.0f), Random.Range(0f, 360f));
        // Component-wise product: (120, 40, 300) scaled by the default (0, 0, 1) gives (0, 0,
        // 300), a Z spin only.
        direction.Scale(rotation);
        transform.localEulerAngles = direction;
    } 
}
