using UnityEngine;

public class SC_Siny : MonoBehaviour
{
    public float rate;
    public float midScale;
    public float ratio;
    private Vector3 scale;

    void Update()
    {
        // Scale swings between midScale / ratio and midScale * ratio as the sine goes from -1 to
        // 1; midScale 1 and ratio 2 give 0.5 to 2.
        var scaleTemp = midScale * Mathf.Pow(ratio, Mathf.Sin(Time.time * rate));
        for (int ii = 0; ii < 3; ++ii)
        {
            scale = scaleTemp * Vector3.one;
            transform.localScale = scale;
        }
    }
}
