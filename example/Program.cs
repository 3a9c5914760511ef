// The host's part: builds a small level from the game's classes, runs frames and prints what happened.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.RunFrames(1);
    }
}
