/*
 * Destroys its GameObject spellDuration seconds after it starts.
 */
using UnityEngine;

public class SC_SpellDuration : MonoBehaviour
{
    // Configurations
    [Header("Config")]
    public float spellDuration;

    void Start()
    {
        Destroy(gameObject, spellDuration);
    }

}
