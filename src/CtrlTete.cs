/*
 * Keeps the head's Animator, taken from this object or a child, and sets its time to 1 on each
 * beat.
 */
using UnityEngine;

public class CtrlTete : MonoBehaviour
{
    private Animator animationObj;

    private void Awake()
    {
        animationObj = transform.GetComponentInChildren<Animator>();
    }

    private void Update()
    {
    }

    public void PlayHeadBob()
    {
        animationObj.SetTime(1);
    }
}
