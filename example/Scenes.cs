using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Makes the objects of the menu and gameplay scenes and sets their fields, as the engine would load
/// them, under EnumScene's build indices.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The menu's Play button, while the menu scene is loaded.
    /// </summary>
    public static LoadScene playButton;

    /// <summary>
    /// The song's clock, while the gameplay scene is loaded.
    /// </summary>
    public static AudioSource audio;

    public static void Register()
    {
        SceneManager.Register((int)EnumScene.menu, BuildMenu);
        SceneManager.Register((int)EnumScene.gpLevel, BuildGameplay);
    }

    /// <summary>
    /// The object's name after its parent's, e.g. TR1/CorpsWave.
    /// </summary>
    public static string PathOf(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        return parent == null ? gameObject.name : PathOf(parent.gameObject) + "/" + gameObject.name;
    }

    public static GameObject Find(string path)
    {
        return GameObject.all.Find(gameObject => PathOf(gameObject) == path);
    }

    /// <summary>
    /// A crowd character: Corps and Tete shown, CorpsWave and Hand hidden.
    /// </summary>
    public static T Character<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject character = new GameObject(name);
        new GameObject("Corps", character);
        Hidden("CorpsWave", character);
        GameObject tete = new GameObject("Tete", character);
        tete.AddComponent<CtrlTete>();
        tete.AddComponent<Animator>();
        SpriteRenderer head = tete.AddComponent<SpriteRenderer>();
        Hand(character).gameObject.SetActive(false);
        T control = character.AddComponent<T>();
        if (control is CtrlCharType2 type2)
        {
            type2.teteSprite1 = head.sprite = new Sprite();
            type2.teteSprite2 = new Sprite();
        }
        return control;
    }

    private static void BuildMenu()
    {
        audio = null;
        playButton = new GameObject("PlayButton").AddComponent<LoadScene>();
    }

    private static void BuildGameplay()
    {
        playButton = null;
        GameObject player = new GameObject("Player");
        CtrlPlayerChar playerChar = player.AddComponent<CtrlPlayerChar>();
        new GameObject("Corps", player);
        Hidden("CorpsFail", player);
        for (int i = 0; i < 4; i++)
        {
            playerChar.sCorpWave[i] = Hidden(((Direction)i).ToString(), player);
            playerChar.sHandComp[i] = Hand(playerChar.sCorpWave[i]);
        }

        CharSystem charSystem = new GameObject("CharSystem").AddComponent<CharSystem>();
        Set(charSystem, "playerChar", playerChar);
        foreach (string group in new[] { "TR", "TL", "DR", "DL" })
        {
            Set(charSystem, "character" + group, new[] { Character<CtrlCharType2>(group + "1"), Character<CtrlCharType2>(group + "2") });
        }

        GameObject manager = new GameObject("SongManager");
        SongManager songManager = manager.AddComponent<SongManager>();
        songManager.song = manager.AddComponent<Song>();
        songManager.audioSong = audio = manager.AddComponent<AudioSource>();
        songManager.charSystem = charSystem;
        songManager.timeBufferSec = 0.15f;

        CtrlMenu ctrlMenu = new GameObject("Menu").AddComponent<CtrlMenu>();
        ctrlMenu.mainLeft = new GameObject("mainLeft");
        ctrlMenu.mainRight = new GameObject("mainRight");
        ctrlMenu.start = new GameObject("start");
        ctrlMenu.pause = Hidden("pause", null);
        ctrlMenu.gpIndicator = Hidden("gpIndicator", null);

        InputManager inputManager = new GameObject("InputManager").AddComponent<InputManager>();
        inputManager.songManager = songManager;
        inputManager.ctrlMenu = ctrlMenu;
    }

    private static GameObject Hidden(string name, GameObject parent)
    {
        GameObject hidden = new GameObject(name, parent);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// A child Hand swinging from -30 to 30 degrees.
    /// </summary>
    private static HandAnim Hand(GameObject parent)
    {
        HandAnim hand = new GameObject("Hand", parent).AddComponent<HandAnim>();
        Set(hand, "minRot", -30f);
        Set(hand, "maxRot", 30f);
        return hand;
    }

    /// <summary>
    /// Sets a private serialized field by name, as the engine's serializer would.
    /// </summary>
    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
