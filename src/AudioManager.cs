/*
 * Plays sound effects picked by clip name. One shared AudioSource plays the one-shot clips, and
 * each looping name gets its own AudioSource, created on first use and kept so later calls replay
 * and stop that same source.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound effects by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    public static AudioManager instance { get { return _instance; } }

    // 効果音（クリップ名で呼ぶ）
    [SerializeField] private AudioClip[] se;
    private AudioSource seSource;
    // ループ中の効果音
    private Dictionary<string, AudioSource> loopSource;

    private void Awake()
    {
        _instance = this;
        seSource = gameObject.AddComponent<AudioSource>();
        loopSource = new Dictionary<string, AudioSource>();
    }

    // 無い名前はnull（鳴らない）
    AudioClip GetClip(string name)
    {
        // Linear search by clip name; if two clips share a name, the first one in the array wins.
        for (int i = 0; i < se.Length; i++)
        {
            if (se[i].name == name)
            {
                return se[i];
            }
        }
        return null;
    }

    public void PlaySE(string name)
    {
        seSource.PlayOneShot(GetClip(name));
    }

    public void PlaySELoop(string name)
    {
        // The source is made once per name, so repeated calls restart that source instead of
        // stacking loops.
        if (!loopSource.ContainsKey(name))
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = GetClip(name);
            source.loop = true;
            loopSource.Add(name, source);
        }
        loopSource[name].Play();
    }

    public void StopSE(string name)
    {
        if (loopSource.ContainsKey(name))
        {
            loopSource[name].Stop();
        }
    }

    public void AllSEStop()
    {
        seSource.Stop();
        foreach (AudioSource source in loopSource.Values)
        {
            source.Stop();
        }
    }
}
