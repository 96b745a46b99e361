/*
 * Toggles the menu and in-game UI objects for start, pause, resume and back-to-menu. InputManager
 * calls these methods, and the F, V, G and B keys also call them directly from Update.
 */
using UnityEngine;

public class CtrlMenu : MonoBehaviour
{
    public GameObject mainLeft;
    public GameObject mainRight;
    public GameObject start;
    public GameObject pause;
    public GameObject gpIndicator;

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.F)) { StartGame(); }
        else if (Input.GetKeyDown(KeyCode.V)) { Pause(); }
        else if (Input.GetKeyDown(KeyCode.G)) { UnPause(); }
        else if (Input.GetKeyDown(KeyCode.B)) { ReSetMenu(); }
    }

    public void StartGame()
    {
        mainLeft.SetActive(false);
        start.SetActive(false);
        pause.SetActive(false);
        gpIndicator.SetActive(true);
    }

    public void Pause()
    {
        gpIndicator.SetActive(false);
        pause.SetActive(true);
    }

    public void UnPause()
    {
        gpIndicator.SetActive(true);
        pause.SetActive(false);
    }

    /// <summary>
    /// The pause object is not touched here, so a pause panel that is active stays visible along
    /// with the menu.
    /// </summary>
    public void ReSetMenu()
    {
        mainLeft.SetActive(true);
        start.SetActive(true);
        gpIndicator.SetActive(false);
    }
}
