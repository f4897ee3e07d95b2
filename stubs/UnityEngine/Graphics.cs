// Stand-in for the Unity engine: graphics, audio and animation components and assets that keep state only (nothing is drawn or played).
using System.Collections.Generic;

namespace UnityEngine;

public class Sprite : Object {
    Sprite() { }
    public static Sprite Create(string name) => new Sprite { m_Name = name };
}

public class AudioClip : Object {
    AudioClip() { }
    public static AudioClip Create(string name) => new AudioClip { m_Name = name };
}

public class Texture : Object { }
public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
public class Texture2D : Texture {
    public Texture2D(int width, int height, TextureFormat format, bool mipChain) { }
}

public static class GUI {
    public static Color color = Color.white;
    public static void DrawTexture(Rect position, Texture image) { }
}

public class Camera : Behaviour {
    // The first enabled camera on an active object tagged "MainCamera".
    public static Camera main => (Camera)Engine.components.Find(c => c is Camera cam && !cam.destroyed && cam.m_Enabled && cam.m_GameObject.activeInHierarchy && cam.m_GameObject.tag == "MainCamera");
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public class SpriteRenderer : Component {
    public Sprite sprite;
    public Color color = Color.white;
    public bool enabled = true;
}

public class Collider2D : Behaviour { }
public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

// Records what the code asks for: the triggers set, in order, and the state last played.
public class Animator : Behaviour {
    public List<string> triggers { get; } = new List<string>();
    public string currentState { get; private set; }
    public void SetTrigger(string name) => triggers.Add(name);
    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;
}
public struct AnimatorClipInfo { }

// Every Play/PlayOneShot appends the clip name to Host.Sounds; a looping Play stays in Host.Looping until stopped,
// disabled or destroyed.
public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool loop, playOnAwake = true;
    string looping;

    bool CanPlay() {
        if (!isActiveAndEnabled) Debug.LogWarning("Can not play a disabled audio source");
        return isActiveAndEnabled;
    }
    public void Play() {
        if ((object)clip == null || !CanPlay()) return;
        Stop();
        Engine.sounds.Add(clip.name);
        if (loop) Engine.looping.Add(looping = clip.name);
    }
    public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { if ((object)shot != null && CanPlay()) Engine.sounds.Add(shot.name); }
    public void Stop() {
        if (looping != null) Engine.looping.Remove(looping);
        looping = null;
    }
    void OnEnable() { if (playOnAwake && (object)clip != null) Play(); }
    void OnDisable() => Stop();
}
