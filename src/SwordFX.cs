/*
 * Drives sword trail effects. Start fetches a MeleeWeaponTrail through the weaponL component on
 * the same object. Each Fx call has an even chance to turn emission on, and emission turns off one
 * second after the latest call that turned it on. RunAnimations advances the WeaponTrail in
 * animationIncrement slices until it reaches t seconds, carrying the leftover time in tempT into
 * the next call.
 */
using UnityEngine;

public class SwordFX : MonoBehaviour {

    [SerializeField]
    GameObject[] FX;
    Transform currentWeapon;
    weaponL _weaponList;


    [SerializeField]
    WeaponTrail _weaponTrail;
    private float tempT;

    protected float m;
    protected float timeScale = 1;

    protected float t = .033f;
    protected float j = .033f;
    public bool gatherDeltaTimeAutomatically = true;
    protected float animationIncrement = .003f;

    MeleeWeaponTrail _meleeWeaponTrail;
    int score;
    // Use this for initialization
    void Start () {
        _weaponList = GetComponent<weaponL>();

        _meleeWeaponTrail = _weaponList.returnTrail();
    }
	
	public void Fx () {
        // This local t hides the field t; the integer Range(0, 2) returns 0 or 1.
        int t = Random.Range(0, 2);
        if (t == 1)
        {
            _meleeWeaponTrail.Emit = true;
            // A second Fx within the second puts off the pending DisableFx, so the trail shows a
            // whole second after the last swing.
            CancelInvoke("DisableFx");
            Invoke("DisableFx",1);
        }
    }

    void DisableFx()
    {
        _meleeWeaponTrail.Emit = false;
    }

    void ClearFx()
    {
        _weaponTrail.ClearTrail();
    }
   

     void RunAnimations()
    {

        if (t > 0)
        {
            // Example: with t 0.033 and an increment of 0.003, starting from tempT 0 the loop
            // takes about eleven steps. Subtracting t afterwards keeps only the small overshoot
            // for the next call.
            while (tempT < t)
            {
                tempT += animationIncrement;
                if (_weaponTrail.time > 0)
                {
                    _weaponTrail.Itterate(Time.time - t + tempT);
                }
                else
                {
                    _weaponTrail.ClearTrail();
                }
            }
            tempT -= t;
            if (_weaponTrail.time > 0)
            {
                _weaponTrail.UpdateTrail(Time.time, t);
            }
        }
    }


}
