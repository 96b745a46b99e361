/*
 * Read-only from outside, set once by the constructor: one track entry made of a direction, a
 * length in beats (Temps), a BPM, and whether it is a player note (IsUs).
 */
using UnityEngine;

public class Wave {

    private Direction direction;
    /// <summary>
    /// Length in beats; SongManager multiplies it by 60 / Bpm to get seconds.
    /// </summary>
    private float temps;
    private int bpm;
    private bool isUs;

    public Wave(Direction direction, float temps, int bpm, bool isUs)
    {
        Direction = direction;
        Temps = temps;
        Bpm = bpm;
        IsUs = isUs;
    }

    public Direction Direction
    {
        get { return this.direction; }
        private set { this.direction = value; }
    }

    public float Temps
    {
        get { return this.temps; }
        private set { this.temps = value; }
    }

    public int Bpm
    {
        get { return this.bpm; }
        private set { this.bpm = value; }
    }

    public bool IsUs
    {
        get { return this.isUs; }
        private set { this.isUs = value; }
    }
}
