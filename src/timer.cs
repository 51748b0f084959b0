/*
 * An empty component: attaching it adds no fields and no behaviour.
 */
using UnityEngine;

public class timer : MonoBehaviour {

}
