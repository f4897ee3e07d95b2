/*
 * Plays a three-phase squash-and-stretch on the object's localScale. It advances once per
 * BoundUpdate call, not through Unity's Update, so a caller must run SetAnim and then BoundUpdate
 * every frame. Phase one flattens y, phase two moves the squash from y to x, and phase three
 * restores x, each taking duration frames.
 */
using UnityEngine;

//⇒ピース消去後のアニメーションに用いる　なんかぽよんってする　拡大縮小
public class BoundAnim : MonoBehaviour {

    private bool play;
    private STEP step;
    private int frame;
    //⇒合計の演出フレーム
    int duration = 3;
    //⇒変化量(1は1倍)
    float change = 0.4f;

    public enum STEP {
        STEP1,
        STEP2,
        STEP3,
    }

    //マネージャーに投げるよう
    public void SetAnim() {
        // Restarting puts the scale back to 1 and frame to 0, so SetAnim can interrupt a bounce
        // that is still playing.
        play = true;
        step = STEP.STEP1;
        Transform trans = this.gameObject.GetComponent<Transform>();
        trans.localScale = new Vector3(1f, 1f, 1f);
        frame = 0;
    }

	public void BoundUpdate () {
        if(!play) {
            return;
        }
        frame ++;
        switch(step) {
            case STEP.STEP1:
                UpdateStep1();
                break;
            case STEP.STEP2:
                UpdateStep2();
                break;
            case STEP.STEP3:
                UpdateStep3();
                break;
        }
	}

    //⇒潰れる
    void UpdateStep1() {
        Transform trans = this.gameObject.GetComponent<Transform>();

        // frame is incremented before dispatch, so with duration 3 and change 0.4 the y scale runs
        // 0.867, 0.733, 0.6, then the step switches and frame restarts at 0.
        float value = (change * frame)/duration;
        trans.localScale = new Vector3(1f ,1f - value ,1f);
        if(frame >= duration) {
            frame = 0;
            step = STEP.STEP2;
        }
    }

    void UpdateStep2() {
        Transform trans = this.gameObject.GetComponent<Transform>();

        float value = (change * frame)/duration;
        float value2 = (change * frame)/duration;
        // At frame 3 this gives x 0.6 and y 1, the exact scale that step three starts from.
        trans.localScale = new Vector3(1f - value ,1f - change + value2 ,1f);
        if(frame >= duration) {
            frame = 0;
            step = STEP.STEP3;
        }
    }

    void UpdateStep3() {
        Transform trans = this.gameObject.GetComponent<Transform>();

        float value = (change * frame)/duration;
        trans.localScale = new Vector3(1f - change + value ,1f ,1f);
        if(frame >= duration) {
            // x is back to 1 here; clearing play makes later BoundUpdate calls return early until
            // SetAnim runs again.
            play = false;
        }
    }


}
