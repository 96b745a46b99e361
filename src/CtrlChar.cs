/*
 * Swaps a character between its idle and waving body parts, which are found by child name in
 * Awake, and passes head bobs on to the head's CtrlTete.
 */
using UnityEngine;

public class CtrlChar : MonoBehaviour
{
    private GameObject sCorp;
    private GameObject sCorpWave;
    private GameObject sTete; private GameObject sTete2 = null;
    private GameObject sHand;

    private HandAnim sHandComp;
    private CtrlTete ctrlTete;

    private void Awake()
    {
        sCorp = transform.FindChild("Corps").gameObject;
        sCorpWave = transform.FindChild("CorpsWave").gameObject;
        sTete = transform.FindChild("Tete").gameObject;
        ctrlTete = sTete.transform.GetComponent<CtrlTete>();
        sHand = transform.FindChild("Hand").gameObject;
        sHandComp = sHand.GetComponent<HandAnim>();
    }

    public void WaveIn(float holdWaveTime)
    {
        sCorp.SetActive(false);
        sCorpWave.SetActive(true);
        sHand.SetActive(true);
        // Cancelling any pending WaveOut first means a new wave lasts the full holdWaveTime from
        // now instead of ending on the earlier timer.
        CancelInvoke();
        Invoke("WaveOut", holdWaveTime);
    }

    public void WaveOut()
    {
        sCorp.SetActive(true);
        sCorpWave.SetActive(false);
        sHandComp.ResetRot();
        sHand.SetActive(false);
    }

    public void PlayHeadBob()
    {
        ctrlTete.PlayHeadBob();
    }
}
