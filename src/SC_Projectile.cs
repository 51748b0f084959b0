/*
 * Once FireProjectile sets isMoving, moves along the object's own forward axis at moveSpeed units
 * per second.
 */
using UnityEngine;

public class SC_Projectile : MonoBehaviour
{

    // Configurations
    [Header("Config")]
    public bool isMoving = false;

    [HideInInspector]
    public Transform target;

    public float moveSpeed = 5.0f;

    private void Update()
    {
        if(isMoving)
        {
            // Scaling by deltaTime keeps the speed frame-rate independent: 5 at 60 fps is about
            // 0.083 per frame.
            transform.position += transform.forward * moveSpeed * Time.deltaTime;
        }
    }


    public void FireProjectile(Transform target)
    {
        this.target = target;
        isMoving = true; // Fire
    }

}
