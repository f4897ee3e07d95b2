/*
 * Holds the round's score and fish count and draws them, plus the last addition, as per-digit
 * number images. AddScore and FishCountUp change the totals and pass them on to PuzzleDataManager
 * and any active score or fish mission. ScoreManagerUpdate, called by the puzzle managers each
 * frame, redraws the digits and fades the last-addition display over intervalTime.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int score;
    /// <summary>
    /// One object per digit, lowest first: element i shows the digit with place value 10 to the
    /// power i.
    /// </summary>
    public GameObject[] scoreNumber;

    private int addScore;
    public GameObject[] addScoreNumber;

    public float intervalTime;
    private float time;

    private static ScoreManager _instance = null;
    public static ScoreManager instance { get { return _instance; } }
    public int fish;
    public GameObject[] fishNumber;

    private void Awake()
    {
        if (_instance == null) _instance = this;
        else Destroy(this.gameObject);
    }

    public void Init()
    {
        score = 0;
        fish = 0;
        time = 0;
    }

    // Use this for initialization
    private void Start()
    {
        Init();
    }

    public void ScoreManagerUpdate()
    {
        ScoreNumUpdate();
        AddScoreNumUpdate();
        addScoreTimeUpdate();
        FishNumUpdate();
    }

    private void ScoreNumUpdate()
    {
        int num = 1;
        for (int i = 0; i < scoreNumber.Length; ++i)
        {
            scoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(score, num,scoreNumber[i],true);
            num = 10 * num;
        }
    }

    private void AddScoreNumUpdate()
    {
        ImageManager image = GetComponent<ImageManager>();

        int num = 1;
        for (int i = 0; i < addScoreNumber.Length; ++i)
        {
            // The last element gets no digit, only the fade.
            if (i != addScoreNumber.Length - 1)
            {
                addScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(addScore, num, addScoreNumber[i],false);
                num = 10 * num;
            }
            // Alpha is 1 right after an addition and falls to 0 as time runs out.
            image.ChangeAlpha(addScoreNumber[i], time / intervalTime, false);
        }
    }

    private void addScoreTimeUpdate()
    {
        // Once the fade has run out, the shown addition resets to zero.
        if (time <= 0)
        {
            addScore = 0;
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    //スコアを追加する(数, 特殊な色の変換☆とかの星に変えるか、コンボをスコアで受け取るか、ネコや魚の点数を／１００して分かりやすくするか、スキルの参照の仕方 )

    public void AddScore(int num, bool flag,NekoData neko)
    {
        int combo = ComboManager.instance.GetComboCount();
        int add = 0;

        if (neko != null)
        {
            add = neko.GetPoint();
        }
        else
        {
            add = 100;
        }

        if (flag)
        {
            float rate = (float)combo * 0.1f + 1;
            addScore = (int)((add * num + 100 * num) * rate);
        }
        else
        {
            addScore = add * num + 100 * num;
        }

        // Restarts the fade of the last-addition display.
        time = intervalTime;
        score = score + addScore;

        PuzzleDataManager.instance.SetScore(score);

        if(MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.SCORE))
        {
            MissionOrderManager.instance.orderMission.AddNormaScore(score);
        }
    }

    public void GameOver()
    {
        addScore = 0;
        time = 0;
    }

    public void FishCountUp(int count)
    {
        if (BallManager.instance.skillState == BallManager.SkillState.SKILLFISHUP)
        {
            // The magnification is cast to int before multiplying, so a factor of 1.5 counts as 1.
            fish = fish + count * (int)BallManager.instance.leader.skill.GetComponent<SkillFishUp>().GetMagnification();
        }
        else
        {
            fish = fish + count;
        }

        if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.FISHNUM))
        {
            MissionOrderManager.instance.orderMission.AddNormaFishNum(fish);
        }

        PuzzleDataManager.instance.SetFishNum(fish);
    }

    private void FishNumUpdate()
    {
        int num = 1;
        for (int i = 0; i < fishNumber.Length; ++i)
        {
            scoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(fish, num, fishNumber[i],true);
            num = 10 * num;
        }
    }
}
