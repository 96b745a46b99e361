/*
 * Drives the example's scenes through the engine one 1/60 s frame at a time and checks what is
 * shown, the song clock, head animation times and the captured log. Each test loads a scene, which
 * clears the last one's objects, invokes and coroutines. The engine, input, Time and Console are
 * static, so tests run one at a time and the constructor resets what outlives a scene. Run counts
 * frames, while RunUntil waits on the song's time and so needs the song playing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scenes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes through the engine stand-in, a frame of 1/60 s at a time.
/// </summary>
public class GameTests
{
    private const float Frame = 1 / 60f;
    /// <summary>
    /// Seconds per beat at 132 beats a minute, about 0.4545 s, so 13 beats is about 5.91 s.
    /// </summary>
    private const float Beat = 60f / 132;
    /// <summary>
    /// Ordered so that a group's index is the Direction value of its corner, as the chart check
    /// looks groups up by (int)step.Direction.
    /// </summary>
    private static readonly string[] Groups = { "TR", "TL", "DR", "DL" };

    /// <summary>
    /// xUnit makes a new instance per test, so each test reads only its own output and errors.
    /// </summary>
    private readonly StringWriter log = new StringWriter();
    private readonly StringWriter errors = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        Console.SetError(errors);
        // Time.timeScale is static and outlives a test, so each test starts at 1.
        Time.timeScale = 1;
        Scenes.Register();
    }

    [Fact]
    public void PlayButtonLoadsTheGameplayScene()
    {
        Load(EnumScene.menu);
        Scenes.playButton.LoadLevel();
        // LoadLevel only asks for the load; this Step clears the menu and builds the gameplay
        // scene.
        Engine.Step(Frame);

        Assert.Null(Find("PlayButton"));
        Assert.NotNull(Find("SongManager").GetComponent<SongManager>());
    }

    [Fact]
    public void ReturnStartsTheSong()
    {
        Load(EnumScene.gpLevel);
        Press(KeyCode.Return);
        // Audio time is advanced before Update within a Step, so a song started in that frame
        // still reads 0.
        Assert.True(Scenes.audio.isPlaying);
        Assert.Equal(0, Scenes.audio.time);
        Assert.False(Shown("mainLeft") || Shown("start"));
        Assert.True(Shown("gpIndicator") && Shown("mainRight"));

        RunUntil(1);
        // RunUntil stops at most one frame past 1 s, which is within the 0.02 s tolerance.
        Assert.Equal(1, Scenes.audio.time, 0.02);
    }

    [Fact]
    public void CrowdWavesAlongTheChart()
    {
        Start();
        float stepTime = 0;
        foreach (Wave step in Find("SongManager").GetComponent<Song>().Track)
        {
            // At 0.05 s into each chart step, the group named by a Direction below NONE, and only
            // that group, waves its second character and shows teteSprite2 on its first
            // character's head.
            RunUntil(stepTime + 0.05f);
            foreach (string group in Groups)
            {
                bool waves = step.Direction < Direction.NONE && Groups[(int)step.Direction] == group;
                Assert.Equal(waves, Shown(group + "2/CorpsWave") && Shown(group + "2/Hand") && !Shown(group + "2/Corps"));
                Assert.Equal(waves, Head(group + "1").sprite == Find(group + "1").GetComponent<CtrlCharType2>().teteSprite2);
            }
            RunUntil(stepTime + 0.3f);
            Assert.DoesNotContain(Groups, group => Shown(group + "1/CorpsWave") || Shown(group + "1/Hand") || !Shown(group + "1/Corps"));
            // A step lasts Temps beats at its Bpm; for example, 1 beat at 132 is about 0.4545 s.
            stepTime += step.Temps * 60f / step.Bpm;
        }
    }

    [Fact]
    public void EveryHeadBobsOnEachBeat()
    {
        Start();
        Animator[] heads = GameObject.all.Select(o => o.GetComponent<Animator>()).Where(a => a != null).ToArray();
        // Four groups of two characters, each with one Animator on its Tete; the player has none.
        Assert.Equal(8, heads.Length);
        for (int beat = 1; beat < 8; beat++)
        {
            // Reset each beat, so a 1 just after it comes from that beat alone.
            Array.ForEach(heads, head => head.SetTime(0));
            RunUntil(beat * Beat - 0.03f);
            Assert.All(heads, head => Assert.Equal(0, head.time));
            RunUntil(beat * Beat + 0.03f);
            Assert.All(heads, head => Assert.Equal(1, head.time));
        }
    }

    [Fact]
    public void PlayerAnswersTheMarkedNotes()
    {
        Start();
        RunUntil(3);
        Press(KeyCode.L);
        Assert.True(Shown("Player/DOWN_RIGHT"));
        // A press at 3 s shows its pose and logs nothing.
        Assert.Equal("", log.ToString());

        // The first marked note, UP_RIGHT, is due at 13 beats.
        RunUntil(13 * Beat - 0.1f);
        Press(KeyCode.O);
        Assert.True(Shown("Player/UP_RIGHT") && !Shown("Player/Corps") && !Shown("Player/CorpsFail"));
        Assert.Equal("25", Logged());

        RunUntil(15 * Beat + 0.1f);
        Press(KeyCode.W);
        Assert.True(Shown("Player/CorpsFail"));
        RunUntil(17 * Beat - 0.2f);
        Assert.Equal("25,FAIL 1", Logged());
    }

    [Fact]
    public void AnUnansweredNoteFails()
    {
        Start();
        RunUntil(13 * Beat);
        Assert.Equal("", Logged());
        RunUntil(13 * Beat + 0.3f);
        Assert.Equal("FAIL 2", Logged());
        Assert.True(Shown("Player/CorpsFail") && !Shown("Player/Corps"));
    }

    [Fact]
    public void SpacePausesAndResumesAfterTheStart()
    {
        Load(EnumScene.gpLevel);
        Press(KeyCode.Space);
        Assert.False(Scenes.audio.isPlaying || Shown("pause"));

        Press(KeyCode.Return);
        RunUntil(1.9f);
        Press(KeyCode.Space);
        float pausedAt = Scenes.audio.time;
        Vector3 hand = Find("TR1/Hand").transform.localEulerAngles;
        Assert.True(Shown("pause") && !Shown("gpIndicator"));
        // Run counts frames, so it moves on while the paused song's time stands still; RunUntil
        // would not return here.
        Run(3);
        Assert.Equal(pausedAt, Scenes.audio.time);
        Assert.True(Shown("TR1/CorpsWave") && !Shown("TL1/CorpsWave"));
        Assert.Equal(hand, Find("TR1/Hand").transform.localEulerAngles);

        Press(KeyCode.Space);
        Assert.True(!Shown("pause") && Shown("gpIndicator"));
        RunUntil(2.3f);
        Assert.False(Shown("TR1/CorpsWave"));

        Press(KeyCode.Space);
        Press(KeyCode.Return);
        Assert.Equal(0, Scenes.audio.time);
        Assert.True(Scenes.audio.isPlaying && !Shown("pause") && Shown("gpIndicator"));
        RunUntil(1.85f);
        Assert.True(Shown("TR1/CorpsWave"));
    }

    [Fact]
    public void MenuKeysDrivePanels()
    {
        Load(EnumScene.gpLevel);
        Press(KeyCode.F);
        Assert.Equal("start: False, gpIndicator: True, pause: False", Panels());
        Press(KeyCode.V);
        Assert.Equal("start: False, gpIndicator: False, pause: True", Panels());
        Press(KeyCode.G);
        Assert.Equal("start: False, gpIndicator: True, pause: False", Panels());
        Press(KeyCode.B);
        Assert.Equal("start: True, gpIndicator: False, pause: False", Panels());
    }

    [Fact]
    public void HandSwingsWhileShownAndRestsAfter()
    {
        Start();
        RunUntil(1.83f);
        float[] angles = Enumerable.Range(0, 12).Select(_ =>
        {
            Engine.Step(Frame);
            return Find("TR1/Hand").transform.localEulerAngles.z;
        }).ToArray();
        Assert.All(angles, angle => Assert.InRange(angle, -30, 30));
        Assert.True(angles.Max() - angles.Min() > 20);

        RunUntil(2.2f);
        // After the wave ends, the hand rests at -10 degrees.
        Run(0.2f);
        Assert.Equal(-10, Find("TR1/Hand").transform.localEulerAngles.z);
    }

    [Fact]
    public void CtrlCharWavesForTheGivenTimeAndBobs()
    {
        // Build index 2 holds a lone CtrlChar and is registered only by this test.
        SceneManager.Register(2, () => Scenes.Character<CtrlChar>("Char"));
        SceneManager.LoadScene(2);
        Engine.Step(Frame);
        CtrlChar character = Find("Char").GetComponent<CtrlChar>();

        character.WaveIn(1.2f);
        // 1.15 s is 69 frames, inside the 1.2 s wave; 0.1 s more passes its end.
        Run(1.15f);
        Assert.True(Shown("Char/CorpsWave") && Shown("Char/Hand") && !Shown("Char/Corps"));
        Run(0.1f);
        Assert.True(!Shown("Char/CorpsWave") && !Shown("Char/Hand") && Shown("Char/Corps"));

        character.PlayHeadBob();
        Assert.Equal(1, Find("Char/Tete").GetComponent<Animator>().time);
    }

    /// <summary>
    /// Each case pairs the time to the next note with the expected wave length, checked 0.03 s to
    /// each side of it.
    /// </summary>
    [Theory]
    [InlineData(1.5f, 0.8f)]
    [InlineData(0.5f, 0.3f)]
    [InlineData(0.3f, 0.2f)]
    public void CrowdHoldIsCappedBeforeTheNextNote(float timeToNext, float hold)
    {
        Load(EnumScene.gpLevel);
        CharSystem charSystem = Find("CharSystem").GetComponent<CharSystem>();
        charSystem.DoCharacterWave(EnumActionTurn.ai, Direction.UP_LEFT, timeToNext);
        Run(hold - 0.03f);
        Assert.True(Shown("TL1/CorpsWave") && Shown("TL2/CorpsWave"));
        Run(0.06f);
        Assert.False(Shown("TL1/CorpsWave") || Shown("TL2/CorpsWave"));
    }

    [Fact]
    public void PlayerPosesClearTheLastOneAndFailLastsLonger()
    {
        Load(EnumScene.gpLevel);
        CharSystem charSystem = Find("CharSystem").GetComponent<CharSystem>();
        charSystem.DoCharacterWave(EnumActionTurn.player, Direction.UP_LEFT);
        charSystem.DoCharacterWave(EnumActionTurn.player, Direction.DOWN_LEFT);
        Assert.True(!Shown("Player/UP_LEFT") && Shown("Player/DOWN_LEFT"));
        Run(0.25f);
        Assert.True(!Shown("Player/DOWN_LEFT") && Shown("Player/Corps"));

        // The FAIL pose is still shown at 0.37 s and gone by 0.43 s, longer than the 0.25 s that
        // clears an ordinary pose.
        charSystem.DoCharacterWave(EnumActionTurn.player, Direction.FAIL);
        Run(0.37f);
        Assert.True(Shown("Player/CorpsFail") && !Shown("Player/Corps"));
        Run(0.06f);
        Assert.True(!Shown("Player/CorpsFail") && Shown("Player/Corps"));
    }

    [Fact]
    public void AnEmptyGroupLogsAnErrorAndNoOneWaves()
    {
        Load(EnumScene.gpLevel);
        CharSystem charSystem = Find("CharSystem").GetComponent<CharSystem>();
        typeof(CharSystem).GetField("characterDR", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(charSystem, new CtrlCharType2[0]);
        charSystem.DoCharacterWave(EnumActionTurn.ai, Direction.DOWN_RIGHT, 1);
        Engine.Step(Frame);

        Assert.Equal("CharSystem AIWaveSelection : empty array !", errors.ToString().Trim());
        Assert.DoesNotContain(GameObject.all, o => o.name == "CorpsWave" && o.activeSelf);
    }

    private static void Load(EnumScene scene)
    {
        // LoadScene only marks the scene; this Step builds it and runs Awake, and Start for the
        // shown objects.
        SceneManager.LoadScene((int)scene);
        Engine.Step(Frame);
    }

    private static void Start()
    {
        Load(EnumScene.gpLevel);
        // One Return frame starts the song, which RunUntil needs.
        Press(KeyCode.Return);
    }

    private static void Press(KeyCode key)
    {
        // The key is down in this Step's input only and is cleared by the next Step.
        Input.Press(key);
        Engine.Step(Frame);
    }

    private static void Run(float seconds)
    {
        // Rounding turns seconds into whole frames despite float error; for example, 0.2 s divided
        // by Frame comes out near 11.99999 and becomes 12.
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Engine.Step(Frame);
        }
    }

    private static void RunUntil(float audioTime)
    {
        // Returns at once if the song is already past audioTime, and never returns while the song
        // is stopped or paused.
        while (Scenes.audio.time < audioTime)
        {
            Engine.Step(Frame);
        }
    }

    private static bool Shown(string path)
    {
        // activeInHierarchy is used, so a hidden parent hides its child; a missing path makes Find
        // return null, and this line then throws.
        return Find(path).activeInHierarchy;
    }

    private static SpriteRenderer Head(string character)
    {
        return Find(character + "/Tete").GetComponent<SpriteRenderer>();
    }

    private static string Panels()
    {
        return string.Join(", ", new[] { "start", "gpIndicator", "pause" }.Select(panel => panel + ": " + Shown(panel)));
    }

    private string Logged()
    {
        // Joins the non-empty logged lines with commas; for example, 25 then FAIL 1 gives 25,FAIL
        // 1.
        return string.Join(",", log.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }
}
