/*
 * Turns key presses into game actions. Return starts or restarts the song, Space toggles pause
 * once a game has begun, and W, A, O and L send the four directions while playing. Each action
 * keeps SongManager, CtrlMenu and Time.timeScale in step.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    public SongManager songManager;
    public CtrlMenu ctrlMenu;
    private bool isGame = false;
    private bool isPlaying = false;
    private bool isPressed = false;

    // Update is called once per frame
    private void Update()
    {

        if (isGame)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (isPlaying)
                {
                    // A time scale of 0 also freezes WaitForSeconds, Invoke timers and the hand
                    // swing while paused.
                    Time.timeScale = 0;
                    isPlaying = false;
                    songManager.Pause(true);
                    ctrlMenu.Pause();
                }
                else
                {
                    Time.timeScale = 1;
                    isPlaying = true;
                    songManager.Pause(false);
                    ctrlMenu.UnPause();
                }
            }
        }

        // isPlaying is read after the Space check, so while paused the else branch lets Return
        // restart the song from the beginning.
        if (isPlaying)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                songManager.PlayerSendNote(Direction.UP_LEFT);
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                songManager.PlayerSendNote(Direction.DOWN_LEFT);
            }
            else if (Input.GetKeyDown(KeyCode.O))
            {
                songManager.PlayerSendNote(Direction.UP_RIGHT);
            }
            else if (Input.GetKeyDown(KeyCode.L))
            {
                songManager.PlayerSendNote(Direction.DOWN_RIGHT);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                Time.timeScale = 1;
                isPlaying = true;
                isGame = true;
                songManager.Restart();
                ctrlMenu.StartGame();
            }
        }
    }
}
