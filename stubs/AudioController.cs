// Stand-in for the audio toolkit's AudioController: keeps what plays, the pause and volumes; no sound.
using System.Collections.Generic;

/// <summary>The game's sounds.</summary>
public static class AudioController
{
    public static HashSet<string> playing = new HashSet<string>();
    public static bool paused;
    public static Dictionary<string, float> volume = new Dictionary<string, float>();

    public static void Play(string name) => playing.Add(name);
    public static void Stop(string name) => playing.Remove(name);
    public static void PauseAll(float fadeOut) => paused = true;
    public static void UnpauseAll(float fadeIn) => paused = false;
    public static void SetCategoryVolume(string category, float value) => volume[category] = value;
}
