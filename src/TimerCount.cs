/*
 * Counts the round's time down on digit images and ends the round through the puzzle manager at
 * zero. SetStop can hold TimerCountUpdate, which runs each frame in PLAY, for a few seconds;
 * during the hold neither the time nor the display changes. Below three seconds a large countdown
 * digit appears, fading within each second and playing a sound as each new second begins.
 * LastBonusTimerCountUpdate also uses stopCount as its own quiet-period timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerCount : MonoBehaviour
{
    private static TimerCount _instance = null;

    public static TimerCount instance { get { return _instance; } }

    [SerializeField]
    private float time;
    private float lastBonusTimeCount;

    //ストップされる時間
    private float stopCount;
    private bool stopFlag;

    [SerializeField]
    private GameObject[] timeCounter;
    [SerializeField]
    private int[] digitNum;
    [SerializeField]
    private NumberImage.KIND[] digitKind;

    [SerializeField]
    private GameObject countDown;
    private int countDownNum;

    [SerializeField]
    private string se = string.Empty;
    

    // Use this for initialization
    private void Awake()
    {
        if (_instance == null) _instance = this;
        else Destroy(this.gameObject);

        //時間延長アイテムを使っていたらタイマーを5秒足す

        if (ItemDataManager.instance.use[ItemDataManager.KIND.ITEMADDTIME])
        {
            ItemDataManager.instance.use[ItemDataManager.KIND.ITEMADDTIME] = false;
            time += 5;
        }

        TimerImageUpdate();
    }

    public void TimerCountUpdate()
    {
        // While held, time and display stay frozen and the remaining hold drains by frame time
        // until it reaches zero.
        if (stopFlag)
        {
            if (stopCount <= 0.0f)
            {
                stopFlag = false;
            }
            else
            {
                stopCount -= Time.deltaTime;
            }
            return;
        }

        TimerImageUpdate();
        CountDownUpdate();
        TimerCountDown();
    }

    private void TimerImageUpdate()
    {
        // Shows the time rounded up: 12.3 s displays 13 and exactly 12.0 displays 12, so 0 appears
        // only at exactly zero.
        int count = (int)time;
        float fcount = time - count;
        for (int i = 0; i < timeCounter.Length; ++i)
        {
            if (fcount > 0.0f)
            {
                timeCounter[i].GetComponent<NumberImage>().NumberImageUpdateSexagesimalScale(((int)time) + 1, digitNum[i], timeCounter[i], digitKind[i],true);
            }
            else
            {
                timeCounter[i].GetComponent<NumberImage>().NumberImageUpdateSexagesimalScale((int)time, digitNum[i], timeCounter[i], digitKind[i],true);
            }
        }
    }

    //タイマー減少
    private void TimerCountDown()
    {
        if (time <= 0)
        {
            // Clamped to zero. ChangeStateFinish moves the manager out of PLAY, and this update
            // runs only in PLAY.
            time = 0;
            PuzzleManager.instance.ChangeStateFinish();
            AudioManager.instance.PlaySE("se_finish");
            SoundChangeManager.instance.StopBGM();
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns true once no combo has run for 5 seconds. An ongoing combo resets the 5 s window;
    /// otherwise the window drains by frame time.
    /// </summary>
    public bool LastBonusTimerCountUpdate(ComboManager comboManager)
    {
        if (comboManager.CheckComboCountOngoing())
        {
            stopCount = 5.0f;
            return false;
        }
        stopCount -= Time.deltaTime;
        if (stopCount <= 0.0f)
        {
            stopCount = 0.0f;
            return true;
        }
        return false;
    }

    public void SetStop()
    {
        // Each call extends the hold by 3 s rather than resetting it.
        stopCount = stopCount + 3.0f + Time.deltaTime;
        stopFlag = true;
    }

    private void CountDownUpdate()
    {
        if (time > 3.0f)
        {
            countDown.SetActive(false);
        }

        // Active only strictly between 0 and 3 seconds. num is the whole second, and a change in
        // it plays the sound once per second.
        if (time > 0.0f && time < 3.0f)
        {
            countDown.SetActive(true);

            int num = (int)time % 10;
            int count = (int)time;
            float fcount = time - count;
            if (fcount > 0.0f)
            {
                countDown.GetComponent<NumberImage>().NumberImageUpdate(((int)time) + 1, 1, countDown,false);
            }
            else
            {
                countDown.GetComponent<NumberImage>().NumberImageUpdate((int)time, 1, countDown,false);
            }
            count = (int)time % 10;
            // Alpha runs from near 1 at the start of each second down to 0.5 at its end, e.g. 2.6
            // s gives 0.5 + 0.6 / 2 = 0.8.
            float alpha = 0.5f + (time - count) / 2;
            countDown.GetComponent<ImageManager>().ChangeAlpha(countDown, alpha,false);
            if (countDownNum != num)
            {
                countDownNum = num;
                AudioManager.instance.PlaySE(se);
            }
        }
        else
        {
            countDown.GetComponent<ImageManager>().ChangeAlpha(countDown, 0, false);
        }
    }

    /// <summary>
    /// Redraws at once so added time shows even while the timer is held.
    /// </summary>
    public void AddTime(float add)
    {
        time += add;

        TimerImageUpdate();
    }
}
