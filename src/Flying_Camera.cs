/*
 * Eases the camera toward currentMount each frame by the fraction speedFactor of the remaining
 * offset and rotation. Start picks the mount from "UINumber": 1 or 2 select that index in
 * alltarget, any other value keeps the inspector mount. setMount retargets at runtime.
 */
using UnityEngine;
public class Flying_Camera : MonoBehaviour
{
	public Transform currentMount;
	public int currentTarget=0;
	public Transform[] alltarget;
	void Start()
	{
		currentTarget=PlayerPrefs.GetInt("UINumber");
		if(currentTarget==1)
		{
		currentMount=alltarget[1];
		}
		else if(currentTarget==2)		
		{
		currentMount=alltarget[2];
		}

	}
		
    public float speedFactor=0.1f;
	void Update()
    {
        // With 0.1 a 10-unit gap shrinks to 9, then 8.1; the step is per frame, so the speed
        // depends on frame rate.
        transform.position = Vector3.Lerp(transform.position, currentMount.position, speedFactor);
        transform.rotation = Quaternion.Slerp(transform.rotation, currentMount.rotation, speedFactor);
    }

    public void setMount(Transform newMount)
    {
        Debug.Log(newMount.name);
        currentMount = newMount;
    }

   

}
