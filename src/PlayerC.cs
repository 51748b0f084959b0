/*
 * When the player enters a trigger tagged "Ring", that object is hidden, its parent is remembered
 * in currentCollider, and GamePlay is asked to run ShowFightMsg half a second later. The public
 * methods then act on that remembered object, so they need a ring trigger to have fired first.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class PlayerC : MonoBehaviour {
    GameObject currentCollider;
    GamePlay _gamePlay;

    [SerializeField]
    GameObject[] FX;
    // Use this for initialization
    void Start () {
        _gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
    }

    // Update is called once per frame
    void Update () {
	
	}

     void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Ring")
        {
            collider.gameObject.SetActive(false);
            currentCollider = collider.gameObject.transform.parent.gameObject;
            _gamePlay.Invoke("ShowFightMsg", 0.5f);
        }
    }

    public void activeCollider()
    {
        currentCollider.GetComponent<MeshCollider>().enabled=true;
        // A press and release in one call acts as a single click of the virtual button.
        CrossPlatformInputManager.SetButtonDown("RightStickClick");
        CrossPlatformInputManager.SetButtonUp("RightStickClick");
        Debug.Log("activeCollider");
    }
    public void DisableCurrentCollider()
    {
        // Deactivates the parent of the remembered object, which is the ring's grandparent, not
        // the ring's own parent.
        currentCollider.transform.parent.gameObject.SetActive(false);
        CrossPlatformInputManager.SetButtonDown("RightStickClick");
        CrossPlatformInputManager.SetButtonUp("RightStickClick");
        Debug.Log("DisableCurrentCollider");
    }
}
