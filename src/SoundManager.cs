using UnityEngine;

/// <summary>
/// The scene's BGM: from its start at each run, backwards while rewinding, paused on a crash and
/// stopped at game over.
/// </summary>
public class SoundManager : SingletonBehaviour<SoundManager>
{
    [SerializeField] private AudioSource bgm;

    public void PlayBgm()
    {
        bgm.time = 0;
        bgm.pitch = 1;
        bgm.Play();
    }

    /// <summary>
    /// UnPause continues a paused BGM and leaves a playing one as it is.
    /// </summary>
    public void PlayGoOn()
    {
        bgm.pitch = 1;
        bgm.UnPause();
    }

    public void PlayBack()
    {
        bgm.pitch = -1;
        bgm.UnPause();
    }

    public void Pause()
    {
        bgm.Pause();
    }

    public void Stop()
    {
        bgm.Stop();
    }
}
