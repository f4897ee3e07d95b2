/*
 * Keeps a combo counter that stays alive for 3 seconds after each AddCombo, fades the on-screen
 * combo digits and label, and records the best combo. It is a scene singleton reached through
 * instance, and its per-frame work runs only when a caller invokes ComboUpdate.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {

    //⇒コンボの最大値
    private int comboMax = 0;

    //⇒コンボ数
    private int comboCount;
    //何秒以内にコネクトしたらコンボか
    public float intervalTime;
    private float time = 0.0f;

    //コンボの数を表示する用
    [SerializeField]
    private GameObject[] comboNumber;
    [SerializeField]
    private GameObject comboImage;

    private static ComboManager _instance = null;

    public static ComboManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// A second ComboManager destroys its whole GameObject, so the first one stays as instance.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

    }

    //初期化
    public void Init()
    {
        comboCount = 0;
        time = 0;
    }

    //startっぽいの
    void Start () {
        Init();
    }


    //コンボを取ってくるよ
    public int GetComboCount()
    {
        return this.comboCount;
    }

    public void ComboUpdate()
    {
        ImageNumUpdate();
        TimeUpdate();
    }

    private void ImageNumUpdate()
    {

        ImageManager imageManager = base.GetComponent<ImageManager>();
        int num = 1;
        float alpha;

        // Digits stay hidden for a single hit and during the last 0.3 seconds of the window.
        if (time < 0.3f || comboCount <= 1)
        {
            alpha = 0;
        }
        else
        {
            // Past those cases alpha is linear in the remaining time; with intervalTime 3, time
            // 1.65 gives 1.35 / 2.7 = 0.5.
            alpha = (time - 0.3f) / (intervalTime - 0.3f);
        }

        for (int i = 0; i < comboNumber.Length; i++)
        {
            // num runs 1, 10, 100 and so on, so each element gets the same count together with its
            // own place value.
            comboNumber[i].GetComponent<NumberImage>().NumberImageUpdate(comboCount, num, comboNumber[i], false);

            num *= 10;

            if (time < 0.3f)
            {
                imageManager.ChangeAlpha(comboNumber[i], alpha, false);
            }
            else
            {
                imageManager.ChangeAlpha(comboNumber[i], alpha, false);
            }
        }

        imageManager.ChangeAlpha(comboImage, alpha, false);

    }

    private void TimeUpdate()
    {
        // The timer only counts down; comboCount is zeroed on the first update after it reaches
        // zero, so a combo breaks if no AddCombo arrives within 3 seconds of the last one.
        if (time <= 0.0f)
        {
            comboCount = 0;
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    
    //　コンボを挿す　
    public void AddCombo()
    {
        comboCount++;

        if(MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.COMBO))
        {
            MissionOrderManager.instance.orderMission.AddNormaComboNum(comboCount);
        }

        // comboMax is never reset by Init or GameOver, so it keeps the highest combo this instance
        // has seen.
        if (comboCount > comboMax)
        {
            comboMax = comboCount;
            PuzzleDataManager.instance.SetComboMax(comboMax);
        }
        time = 3.0f;

    }


    public void GameOver()
    {
        comboCount = 0;
        time = 0.0f;
    }

    
    //Comboがつながっているのか
    public bool CheckComboCountOngoing()
    {
        if(comboCount == 0)
        {
            return false;
        }

        return true;
    }

    //comboMaxを取ってくるよ
    public int GetComboMax()
    {
        return comboMax;
    }
}
