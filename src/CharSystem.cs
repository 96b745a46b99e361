/*
 * Sends beat and wave commands to the scene's characters. These are the player character and four
 * Inspector-set groups of CtrlCharType2 crowd characters, one group per screen corner. BeatNow
 * makes every crowd character bob its head. DoCharacterWave sends a wave to the player character
 * on the player turn, or on the AI turn to every crowd character in the corner that matches the
 * direction.
 */
using UnityEngine;

public class CharSystem : MonoBehaviour
{
    [SerializeField]
    private CtrlPlayerChar playerChar;

    /// <summary>
    /// Each corner array starts out empty, so an unassigned corner is skipped by BeatNow but logs
    /// an error when AIWaveSelection targets it.
    /// </summary>
    [SerializeField]
    private CtrlCharType2[] characterTR = new CtrlCharType2[0];

    [SerializeField]
    private CtrlCharType2[] characterTL = new CtrlCharType2[0];

    [SerializeField]
    private CtrlCharType2[] characterDR = new CtrlCharType2[0];

    [SerializeField]
    private CtrlCharType2[] characterDL = new CtrlCharType2[0];

    private int id = 0;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void BeatNow()
    {
        for (int i = 0; i < characterTL.Length; i++)
        {
            characterTL[i].PlayHeadBob();
        }

        for (int i = 0; i < characterTR.Length; i++)
        {
            characterTR[i].PlayHeadBob();
        }

        for (int i = 0; i < characterDL.Length; i++)
        {
            characterDL[i].PlayHeadBob();
        }

        for (int i = 0; i < characterDR.Length; i++)
        {
            characterDR[i].PlayHeadBob();
        }
    }

    /// <summary>
    /// delay goes to whichever side waves. SongManager passes the wave's length in seconds for the
    /// AI and leaves the -1 default for player key presses.
    /// </summary>
    public void DoCharacterWave(EnumActionTurn turn, Direction dir, float delay = -1)
    {
        if (turn == EnumActionTurn.player)
        {
            playerChar.WaveIn(dir, delay);
        }
        else
        {
            AIWaveSelection(dir, delay);
        }
    }

    private void AIWaveSelection(Direction dir, float delay)
    {
        // Only the four corner values have cases, so NONE, used for rests in the song, and FAIL
        // make no crowd character wave at all.
        switch (dir)
        {
            case Direction.UP_LEFT:
                if (characterTL.Length <= 0) Debug.LogError("CharSystem AIWaveSelection : empty array !");
                else {
                    for (int i = 0; i < characterTL.Length; i++)
                    {
                        characterTL[i].WaveIn(delay);
                    }
                }
                break;

            case Direction.UP_RIGHT:
                if (characterTR.Length <= 0) Debug.LogError("CharSystem AIWaveSelection : empty array !");
                else
                {
                    for (int i = 0; i < characterTR.Length; i++)
                    {
                        characterTR[i].WaveIn(delay);
                    }
                }
                break;

            case Direction.DOWN_LEFT:
                if (characterDL.Length <= 0) Debug.LogError("CharSystem AIWaveSelection : empty array !");
                else
                {
                    for (int i = 0; i < characterDL.Length; i++)
                    {
                        characterDL[i].WaveIn(delay);
                    }
                }
                break;

            case Direction.DOWN_RIGHT:
                if (characterDR.Length <= 0) Debug.LogError("CharSystem AIWaveSelection : empty array !");
                else
                {
                    for (int i = 0; i < characterDR.Length; i++)
                    {
                        characterDR[i].WaveIn(delay);
                    }
                }
                break;
        }
    }
}
