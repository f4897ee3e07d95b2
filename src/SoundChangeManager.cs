/*
 * Exposes the last-awakened instance so other code can stop the background music played by this
 * object's AudioSource.
 */
using UnityEngine;

/// <summary>
/// Background music.
/// </summary>
public class SoundChangeManager : MonoBehaviour
{
    private static SoundChangeManager _instance;
    public static SoundChangeManager instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    // BGMは同じオブジェクトのAudioSource（ループ）
    public void StopBGM()
    {
        GetComponent<AudioSource>().Stop();
    }
}
