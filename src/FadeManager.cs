/*
 * Provides one persistent fader that darkens the screen, runs a callback while it is covered and
 * then reveals the new view. StartFade launches a coroutine that yields a Fade object twice, out
 * then in, while OnGUI paints a screen-sized texture each frame using that Fade's current alpha.
 * The fade field doubles as the busy flag: it is set when the coroutine starts and cleared at its
 * end, and the EventSystem is disabled in between so input is blocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class FadeManager : MonoBehaviour {
    private static FadeManager _instance = null;
    public static FadeManager instance {
        get {
            return _instance;
        }
    }

    private Texture2D fadeTex;
    private Fade fade;
    private EventSystem ev;
    private bool isWhite;

    /// <summary>
    /// Because StartCoroutine runs FadeScreen up to its first yield at once, fade is already set
    /// when StartFade returns, so a second call in the same frame is ignored.
    /// </summary>
    public bool isFading {
        get { return !(fade == null); }
    }

    private void Awake() {
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            fadeTex = new Texture2D(32, 32, TextureFormat.RGB24, false);
        }
        else {
            Destroy(gameObject);
        }
    }

    public void StartFade(float fadeTime, System.Action callback) {
        // isWhite is only ever set false in this code, so the overlay is drawn black.
        isWhite = false;
        if (isFading) {
            return;
        }
        StartCoroutine(FadeScreen(fadeTime, callback));
    }

    IEnumerator FadeScreen(float fadeTime, System.Action callback) {
        ev = FindObjectOfType<EventSystem>();
        fade = new Fade(Fade.FadeType.FadeOut, fadeTime);
        ev.enabled = false;
        yield return fade;

        // The callback runs with the screen fully covered, which is where GameManager switches
        // scenes.
        if (callback != null) {
            callback();
        }
        //画面の初期化
        fade.Reset();
        fade.type = Fade.FadeType.FadeIn;
        yield return fade;

        // A scene loaded by the callback has destroyed ev; its own EventSystem is already on.
        if (ev != null) {
            ev.enabled = true;
        }
        fade = null;
    }

    void OnGUI() {
        if (!isFading) { return; }

        if (isWhite) {
            // Current is a boxed float, so the cast unboxes it; the colour's alpha sets how much
            // of the screen is covered.
            GUI.color = new Color(1, 1, 1, (float)fade.Current);
        }
        else {
            GUI.color = new Color(0, 0, 0, (float)fade.Current);

        }

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTex);
    }

}
