/*
 * Drives the player character's four per-direction waving poses and a short fail pose. Both public
 * arrays are indexed by the Direction value, so only the first four Direction values are valid
 * indices.
 */
using UnityEngine;

public class CtrlPlayerChar : MonoBehaviour
{
    private GameObject sCorp;
    private GameObject sCorpFail;
    public GameObject[] sCorpWave = new GameObject[4];
    public HandAnim[] sHandComp = new HandAnim[4];

    /// <summary>
    /// NONE means no wave pose is showing; WaveOut reads this value to choose which pose and hand
    /// to reset.
    /// </summary>
    private Direction lastDirection = Direction.NONE;
    private float waveTime = 0.8f;

    private void Awake()
    {
        sCorp = transform.FindChild("Corps").gameObject;
        sCorpFail = transform.FindChild("CorpsFail").gameObject;
    }

    public void WaveIn(Direction dir, float holdWaveTime)
    {
        if(lastDirection != Direction.NONE) WaveOut();
        if (dir == Direction.FAIL)
        {
            WaveFail();
        }
        else
        {
            lastDirection = dir;
            sCorp.SetActive(false);
            sCorpWave[(int)dir].SetActive(true);
            CancelInvoke();
            float t = waveTime;
            if(holdWaveTime < waveTime)
            {
                // Player presses arrive with the -1 default, giving Max(0.2, -1.2) = 0.2 s of
                // waving.
                t = Mathf.Max(0.2f, holdWaveTime - 0.2f);
            }
            Invoke("WaveOut", t);
        }
    }

    /// <summary>
    /// CancelInvoke here also drops any pending WaveFailOut; hiding sCorpFail below still clears
    /// the fail pose.
    /// </summary>
    private void WaveOut()
    {
        CancelInvoke();
        sCorp.SetActive(true);
        sCorpFail.SetActive(false);
        sHandComp[(int)lastDirection].ResetRot();
        sCorpWave[(int)lastDirection].SetActive(false);
        lastDirection = Direction.NONE;
    }

    public void WaveFail()
    {
        if (lastDirection != Direction.NONE) WaveOut();
        sCorp.SetActive(false);
        sCorpFail.SetActive(true);
        Invoke("WaveFailOut", 0.4f);
    }

    private void WaveFailOut()
    {
        sCorp.SetActive(true);
        sCorpFail.SetActive(false);
    }
}
