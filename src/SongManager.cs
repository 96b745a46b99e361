/*
 * Plays the song and keeps the game timed against audioSong.time. PlayTrack walks Song.Track,
 * cueing crowd waves and registering player notes, while PlayBeat triggers a head bob every beat.
 * Both coroutines stall while enPause is set. Pending notes live in three parallel lists, which
 * ValidateNote judges on key presses and clearLists expires as misses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SongManager : MonoBehaviour {

    private int currentBPM;

    public Song song;
    public Camera camera;
    public AudioSource audioSong;
    public CharSystem charSystem;
    /// <summary>
    /// Half-width, in seconds, of the window around each note's time in which a press counts.
    /// </summary>
    public float timeBufferSec;
    private int index;
    private int temps;
    /// <summary>
    /// Running sum of wave lengths in seconds: the audio time where the current wave began, until
    /// PlayTrack moves it to where that wave ends.
    /// </summary>
    private float dernierTempsNote = 0;
    private float dernierTempsBeat = 0;
    private List<Direction> notes;
    private List<float> notesTime;
    private List<bool> notesPlayed;
    private bool enPause;

    // Use this for initialization
    private void Start () {
        index = 0;
        currentBPM = 0;
        dernierTempsNote = 0;
        dernierTempsBeat = 0;
        enPause = true;
        notes = new List<Direction>();
        notesTime = new List<float>();
        notesPlayed = new List<bool>();
        setNextNote(song.Track[index]);
        StartCoroutine("PlayTrack");
        StartCoroutine("PlayBeat");
    }

    public void Pause(bool mettreEnPause)
    {
        enPause = mettreEnPause;
        if (enPause) audioSong.Pause();
        else
        {
            if (audioSong.isPlaying) audioSong.UnPause();
            else audioSong.Play();
        }
    }

    public void Restart()
    {
        StopAllCoroutines();
        enPause = false;
        audioSong.time = 0;
        index = 0;
        currentBPM = 0;
        dernierTempsNote = 0;
        dernierTempsBeat = 0;
        notes = new List<Direction>();
        notesTime = new List<float>();
        notesPlayed = new List<bool>();
        setNextNote(song.Track[index]);
        // PlayTrack starts first so that its PlayWave sets currentBPM before PlayBeat divides by
        // it.
        StartCoroutine("PlayTrack");
        StartCoroutine("PlayBeat");
    }

    private IEnumerator PlayBeat()
    {
        float timer = 0;
        while (true)
        {
            while (enPause) { yield return null; }
            float currentBeat = dernierTempsBeat + getBeat();
            charSystem.BeatNow();
            dernierTempsBeat = currentBeat;

            while (audioSong.time < currentBeat)
            {
                while (enPause) { yield return null; }
                timer = currentBeat - audioSong.time;
                if (timer < 0) break;
                while (enPause) { yield return null; }
                // Sleeping half the remaining gap on each pass closes in on the target time,
                // re-reading the audio clock each time.
                yield return new WaitForSeconds(timer / 2);
            }
        }
    }

    private IEnumerator PlayTrack()
    {
        float timer = 0;
        while (enPause) { yield return null; }
        audioSong.Play();
        
        while (song.Track.Count > index)
        {
            while (enPause) { yield return null; }
            // PlayWave returns the wave's length in seconds; adding it gives the audio time at
            // which the next wave starts.
            float waitTime = dernierTempsNote + PlayWave(song.Track[index]);
            dernierTempsNote = waitTime;

            while (audioSong.time < waitTime)
            {
                while (enPause) { yield return null; }
                // clearLists runs on every pass, so notes whose window has passed count as misses
                // while waiting.
                clearLists();
                timer = waitTime - audioSong.time;

                if (timer < 0)
                {
                    break;
                }

                while (enPause) { yield return null; }
                yield return new WaitForSeconds(timer / 2);
            }
            index++;
        }
    }

    private float getBeat()
    {
        // If currentBPM is still 0, float division gives infinity instead of throwing.
        return 60f / currentBPM;
    }

    private float PlayWave(Wave wave)
    {
        currentBPM = wave.Bpm;
        clearLists();
        float timer = getTimeBeforeNext(wave);
        // This guard skips registering a note for the last wave in the track.
        if (song.Track.Count > index + 1) setNextNote(song.Track[index]);
        charSystem.DoCharacterWave(EnumActionTurn.ai, wave.Direction, timer);
        return timer;
    }

    private float getTimeBeforeNext(Wave wave)
    {
        return wave.Temps * getBeat();
    }

    private void setNextNote(Wave wave)
    {
        if (wave.IsUs)
        {
            // dernierTempsNote still holds the start of the current wave here, so t is when that
            // wave ends. For example, a one-beat wave starting at 1.818 s expects the press at
            // 2.273 s.
            float t = dernierTempsNote + getTimeBeforeNext(wave);
            notes.Add(wave.Direction);
            notesTime.Add(t);
            notesPlayed.Add(false);
        }
    }

    public void PlayerSendNote(Direction dir)
    {
        clearLists();
        ValidateNote(dir);
        charSystem.DoCharacterWave(EnumActionTurn.player, dir);
    }

    private void ValidateNote(Direction dir)
    {
        if (notes.Count > 0)
        {
            // A note is judged only once, on the first press inside its window; a press outside
            // every window judges nothing here.
            for (int i = 0; i < notes.Count; i++)
            {
                float min = notesTime[i] - timeBufferSec;
                float max = notesTime[i] + timeBufferSec;
                float current = audioSong.time;

                if (current <= max && current >= min)
                {
                    if (!notesPlayed[i])
                    {
                        notesPlayed[i] = true;
                        if (notes[i] == dir)
                        {
                            charSystem.DoCharacterWave(EnumActionTurn.player, dir);
                            Debug.Log("25");
                        }
                        else
                        {
                            charSystem.DoCharacterWave(EnumActionTurn.player, Direction.FAIL);
                            Debug.Log("FAIL 1");
                        }
                    }
                }
            }
        }
    }

    private void clearLists()
    {
        // Walking backwards keeps the unvisited indices valid after RemoveAt. Removing the same
        // index from all three lists keeps them aligned.
        for (int i = notes.Count - 1; i >= 0; i--)
        {
            float max = notesTime[i] + timeBufferSec;
            float current = audioSong.time;

            if (current > max)
            {
                if (!notesPlayed[i])
                {
                    charSystem.DoCharacterWave(EnumActionTurn.player, Direction.FAIL);
                    Debug.Log("FAIL 2");
                }
                notes.RemoveAt(i);
                notesPlayed.RemoveAt(i);
                notesTime.RemoveAt(i);
            }
        }
    }
}
