// Replacements for the third-party assets the scripts call: the Invector controller (AI, health
// sprite, player), bl_SceneLoader and bl_MiniMap, the standard assets' cross-platform input, and
// the sword trail and torch renderers (plain stand-ins that draw nothing).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Invector
{
    public class v_AIController : MonoBehaviour
    {
        public float currentHealth;
    }

    public class v_SpriteHealth : MonoBehaviour
    {
    }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float currentHealth;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Keeps which virtual buttons are held down.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        static readonly HashSet<string> down = new HashSet<string>();

        public static void SetButtonDown(string name)
        {
            down.Add(name);
        }

        public static void SetButtonUp(string name)
        {
            down.Remove(name);
        }
    }
}

public class bl_SceneLoader : MonoBehaviour
{
    public void LoadLevel(string level)
    {
        SceneManager.LoadScene(level);
    }
}

public class bl_MiniMap : MonoBehaviour
{
}

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
}

public class WeaponTrail : MonoBehaviour
{
    public float time;

    public void Itterate(float itterateTime)
    {
    }

    public void UpdateTrail(float currentTime, float deltaTime)
    {
    }

    public void ClearTrail()
    {
    }
}

public class Torchelight : MonoBehaviour
{
    public float IntensityLight;
    public float MaxLightIntensity;
}
