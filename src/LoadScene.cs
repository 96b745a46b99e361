/*
 * LoadLevel loads the scene whose build index equals sceneToLoad cast to int; the default,
 * gpLevel, is index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    [SerializeField]
    private EnumScene sceneToLoad = EnumScene.gpLevel;

    #region UnityMessages

    #endregion UnityMessages

    #region OverrideMethods

    #endregion OverrideMethods

    #region PublicMethods

    public void LoadLevel()
    {
        SceneManager.LoadScene((int)sceneToLoad);
    }

    #endregion PublicMethods

    #region PrivateMethods

    #endregion PrivateMethods
}
