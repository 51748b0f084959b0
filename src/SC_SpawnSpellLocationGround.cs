using UnityEngine;

public class SC_SpawnSpellLocationGround : MonoBehaviour
{

    // INSTANTIATE SKILL
    [Header("Prefabs")]
    public GameObject spellPrefab;
    
    /// <summary>
    /// Only the hit's x and z are used. Height comes from the prefab, so the spell sits at its
    /// authored ground level.
    /// </summary>
    public void SpawnSpell(RaycastHit hit)
    {
        // Spawn skill at ground
        Vector3 spellPosition = new Vector3(hit.point.x, spellPrefab.transform.position.y, hit.point.z);
        GameObject spellObject = Instantiate(spellPrefab) as GameObject;
        spellObject.transform.position = spellPosition;

        // Make this the spell's parent
        spellObject.transform.parent = this.transform;

    }
}
