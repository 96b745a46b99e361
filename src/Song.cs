/*
 * Builds the single hard-coded track, a list of Wave entries that SongManager plays in order. Each
 * entry lasts Temps beats at its BPM. Waves flagged isUs become notes the player must match, but
 * the crowd still waves every entry on the AI side. At 132 BPM one beat is 60 / 132 = 0.4545 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class Song : MonoBehaviour {

    private List<Wave> track;

    /// <summary>
    /// Only this class can replace Track, but callers get the list itself and can change its
    /// contents.
    /// </summary>
    public List<Wave> Track
    {
        get { return track; }
        private set { track = value; }
    }

    /// <summary>
    /// The track is filled in the constructor, so Track is ready as soon as the instance exists.
    /// </summary>
    public Song()
    {
        Track = new List<Wave>();

        // Four silent beats lead in: 4 * 0.4545 = 1.818 s before the first direction, and this
        // entry registers no note.
        Track.Add(new Wave(Direction.NONE, 4f, 132, false));

        //MEASURE1
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        // Each measure has 16 one-beat entries, with a direction alternating with a NONE rest.
        // Here the first four UP_RIGHT waves belong to the crowd alone, and the next four, with
        // isUs true, are also player notes.
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        //MEASURE2
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));
        // Measure 2 repeats the same call-and-answer layout with DOWN_LEFT.
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        //MEASURE3
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, false));

        // From here the crowd-only first half mixes two directions, and the second half repeats it
        // exactly as player notes.
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        //MEASURE4
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));

        // Same pattern with DOWN_RIGHT and DOWN_LEFT.
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_RIGHT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        //MEASURE5
        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, false));
        // UP_LEFT and DOWN_LEFT alternate, then the same sequence repeats as player notes.
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, false));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, false));

        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));

        Track.Add(new Wave(Direction.UP_LEFT, 1f, 132, true));
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
        Track.Add(new Wave(Direction.DOWN_LEFT, 1f, 132, true));
        // 81 entries in all: 4 + 80 = 84 beats, about 38.2 s at 132 BPM, after which PlayTrack's
        // loop ends.
        Track.Add(new Wave(Direction.NONE, 1f, 132, false));
    }
}
