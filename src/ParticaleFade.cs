using UnityEngine;

public class ParticaleFade : MonoBehaviour {

    [SerializeField]
    ParticleSystem[] particleList;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ParticleFadeIn()
    {
        // Walks the direct children of this transform, not the particleList entries.
        for (int i = 0; i < transform.childCount; i++)
        {

        }
    }

    public void ParticleFadeOut()
    {
    }

    public void callFade()
    {
    }
}
