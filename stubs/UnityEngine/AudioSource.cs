// Stand-in for the engine's AudioSource: no sound is made; each play is counted so that it can be shown.
namespace UnityEngine;

public class AudioSource : Behaviour
{
    public int timesPlayed;

    public void Play()
    {
        timesPlayed++;
    }
}
