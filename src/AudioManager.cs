using UnityEngine;

/// <summary>
/// Plays sound effects by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    public static AudioManager instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public void PlaySE(string name)
    {
        throw new System.NotImplementedException();
    }

    public void PlaySELoop(string name)
    {
        throw new System.NotImplementedException();
    }

    public void StopSE(string name)
    {
        throw new System.NotImplementedException();
    }

    public void AllSEStop()
    {
        throw new System.NotImplementedException();
    }
}
