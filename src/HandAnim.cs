/*
 * Swings the hand between minRot and maxRot around z.
 */
using UnityEngine;

public class HandAnim : MonoBehaviour
{
    [SerializeField]
    private float minRot;

    [SerializeField]
    private float maxRot;

    private float zRot = 0f;

    private float t = 0;
    private float timer = 0;

    private void Update()
    {
        t = Mathf.Sin(timer += Time.deltaTime * 8);
        // (t + 1) * 0.5 maps the sine from -1..1 to 0..1; at speed 8, one full swing takes about
        // 0.79 s.
        zRot = Mathf.LerpAngle(minRot, maxRot, (t + 1) * 0.5f);
        transform.localEulerAngles = new Vector3(0, 0, zRot);
    }

    public void ResetRot()
    {
        transform.localEulerAngles = new Vector3(0, 0, -10f);
        t = 0;
        timer = 0;
    }

}
