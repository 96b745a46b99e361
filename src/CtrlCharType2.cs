/*
 * A crowd character that shows its waving body, hand and second head sprite on WaveIn and then
 * reverts to idle on a timer; head bobs go to the child CtrlTete.
 */
using UnityEngine;

public class CtrlCharType2 : MonoBehaviour
{
    public Sprite teteSprite1;
    public Sprite teteSprite2;

    private GameObject sCorp;
    private GameObject sCorpWave;
    private GameObject sTete;
    private SpriteRenderer sRendrTete;
    private GameObject sHand;
    private HandAnim sHandComp;
    private CtrlTete ctrlTete;
    /// <summary>
    /// Longest hold in seconds; a shorter requested hold is cut by 0.2 s but never goes below 0.2
    /// s.
    /// </summary>
    private float waveTime = 0.8f;

    private void Awake()
    {
        sCorp = transform.FindChild("Corps").gameObject;
        sCorpWave = transform.FindChild("CorpsWave").gameObject;
        sTete = transform.FindChild("Tete").gameObject;
        ctrlTete = sTete.transform.GetComponent<CtrlTete>();
        sRendrTete = sTete.transform.GetComponent<SpriteRenderer>();
        sHand = transform.FindChild("Hand").gameObject;
        sHandComp = sHand.GetComponent<HandAnim>();
    }

    public void WaveIn(float holdWaveTime)
    {
        sCorp.SetActive(false);
        sCorpWave.SetActive(true);
        sRendrTete.sprite = teteSprite2;
        sHand.SetActive(true);
        CancelInvoke();
        float t = waveTime;
        // Example: one beat at 132 BPM is 0.4545 s, which is under 0.8, so the hold becomes
        // Max(0.2, 0.2545) = 0.2545 s; a request of 0.8 or more keeps 0.8.
        if (holdWaveTime < waveTime)
        {
            t = Mathf.Max(0.2f, holdWaveTime - 0.2f);
        }
        Invoke("WaveOut", t);
    }

    public void WaveOut()
    {
        sCorp.SetActive(true);
        sCorpWave.SetActive(false);
        sRendrTete.sprite = teteSprite1;
        sHandComp.ResetRot();
        sHand.SetActive(false);
    }

    public void PlayHeadBob()
    {
        ctrlTete.PlayHeadBob();
    }
}
