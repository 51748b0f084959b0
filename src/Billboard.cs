/*
 * Copies the main camera's rotation every frame so the object always faces the camera.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour
{

		void Start ()
		{
	
		}

		void Update ()
		{
			
				transform.rotation = Camera.main.transform.rotation;
			
		}

}
