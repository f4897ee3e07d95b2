/*
 * Drives a full-screen fade as a hand-written IEnumerator: a coroutine that yields it has MoveNext
 * called once per frame, which sets the alpha from elapsed time and advances the clock until
 * fadeTime is passed. Current exposes that alpha, and Reset rewinds the clock so the same object
 * can run again, as FadeManager does after switching its type.
 */
using System.Collections;
using UnityEngine;

public class Fade : IEnumerator {
    //フェードの種別
    public enum FadeType {
        FadeIn,
        FadeOut,
        NoFade
    }

    // フェードの種類
    public FadeType type { get; set; }

    private float fadeAlpha;
    private float currentTime;//現在のタイム
    private float fadeTime;  //フェード時間

    public Fade(FadeType type, float fadeTime) {
        this.type = type;
        this.fadeTime = fadeTime;
    }

    public object Current {
        get { return fadeAlpha; }
    }

    public bool MoveNext() {
        switch (type) {
            case FadeType.FadeIn: //フェードイン処理
                // Lerp clamps its factor to 0–1; e.g. fadeTime 0.5 with currentTime 0.25 gives
                // alpha 0.5 in either direction.
                fadeAlpha = Mathf.Lerp(1f, 0f, currentTime / fadeTime);
                break;
            case FadeType.FadeOut:  //フェードアウト処理
                fadeAlpha = Mathf.Lerp(0f, 1f, currentTime / fadeTime);
                break;
            case FadeType.NoFade:
                return false;
        }
        // The clock advances after the alpha is set, so the first frame shows the starting alpha
        // exactly.
        currentTime += Time.deltaTime;
        return !IsDone();
    }

    //Fadeの初期化
    public void Reset() {
        // Leaves type unchanged; callers set the direction separately.
        fadeAlpha = 0;
        currentTime = 0;
    }

    // コルーチンの終了を検知
    public bool IsDone() {
        // Strictly greater, so a fade ends only on the first frame whose elapsed time exceeds
        // fadeTime.
        return currentTime > fadeTime;
    }
}
