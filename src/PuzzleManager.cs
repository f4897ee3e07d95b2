/*
 * Drives the regular puzzle as a per-frame state machine: Update reads state and ticks only the
 * subsystems that state needs, among balls, timer, combo, score, fish and leader skill. Other
 * scripts move it between states through the ChangeState methods. For example, the timer calls
 * ChangeStateFinish at zero, and the leader button records which state FinishLeaderSkill returns
 * to. Other scripts reach it through the static instance, set by the first object to wake.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PuzzleManager : MonoBehaviour
{
    private static PuzzleManager _instance = null;
    public static PuzzleManager instance { get { return _instance; } }

    private BallManager ballManager;
    private ScoreManager scoreManager;
    private ComboManager comboManager;
    private TimerCount timerCount;
    private FishManager fishManager;
    private LeaderSkillManager leaderSkillManager;

    [HideInInspector]
    public STATE state;

    [SerializeField]
    public GameObject leaderNekoButton;
    [SerializeField]
    private GameObject tapStart;
    [SerializeField]
    private GameObject finishObj;
    [SerializeField]
    private GameObject stopButton;
    [SerializeField]
    private GameObject fishMakerParent;
    [SerializeField]
    private GameObject leaderSkillCurtain;

    [SerializeField]
    private GameObject skillLimit;

    [SerializeField]
    private AssetBundleDownloaderSkillEffect assetBundleDownloaderSkillEffect;

    [SerializeField]
    private GameObject loading;

    private void Awake()
    {
        if (_instance == null) _instance = this;
        else Destroy(this.gameObject);

        Init();
    }

    private void Init()
    {
        ballManager = FindObjectOfType<BallManager>();
        // The ball manager is initialised here, but Ready runs only when LOAD ends.
        ballManager.Init();
        scoreManager = FindObjectOfType<ScoreManager>();
        comboManager = FindObjectOfType<ComboManager>();
        timerCount = FindObjectOfType<TimerCount>();
        fishManager = FindObjectOfType<FishManager>();
        leaderSkillManager = FindObjectOfType<LeaderSkillManager>();
        // Starts the skill effect download; the LOAD state waits on its completion flag.
        assetBundleDownloaderSkillEffect.DownloadAssetBundle();

        state = STATE.LOAD;
    }

    private void BallManagerStart()
    {
        ballManager.Ready();
    }

    private void Update()
    {
        // TRADETIMING has no case, so nothing updates while in that state.
        switch (state)
        {
            case STATE.LOAD:
                // Leaves LOAD only after the skill effect bundle is available: it hides the
                // loading display, readies the balls and waits for a tap.
                if (assetBundleDownloaderSkillEffect.isCompletedDownload)
                {
                    loading.SetActive(false);
                    BallManagerStart();
                    state = STATE.READY;
                }
                break;
            case STATE.READY:
                // A tap during a fade is ignored, so the round cannot start under a scene
                // transition.
                if (Input.GetMouseButtonDown(0) && !FadeManager.instance.isFading)
                {
                    TapStart();
                }
                ballManager.ReadyUpdate();
                break;
            case STATE.PLAY:
                ballManager.PlayUpdate();
                // Polled every frame so the gauge and the button's charged state follow the erase
                // counter.
                CheckSkill();

                //タイマー
                timerCount.TimerCountUpdate();

                //コンボ
                comboManager.ComboUpdate();

                //スコア
                scoreManager.ScoreManagerUpdate();

                //魚
                FishUpdate();

                //リーダーのスキルに入ってるかの確認
                leaderSkillManager.SkillUpdate();
                break;
            // While stopped for a pause or a leader skill, only the skill effect wait advances;
            // balls, timer and fish stay frozen.
            case STATE.STOP:
                leaderSkillManager.SkillEffectWaitUpdate();
                break;
            // After time runs out, fish still move and the gauge is still checked, but balls,
            // timer and score stop updating.
            case STATE.FINISH:
                CheckSkill();
                //魚
                FishUpdate();
                break;
            case STATE.LASTSKILL:
                ballManager.LastSkillUpdate();
                scoreManager.ScoreManagerUpdate();
                comboManager.ComboUpdate();
                FishUpdate();
                break;
            case STATE.LASTBONUS:
                ballManager.LastUpdate();
                scoreManager.ScoreManagerUpdate();
                comboManager.ComboUpdate();
                FishUpdate();
                break;
            // Only the score and combo displays keep animating here.
            case STATE.SCENECHANGE:
                scoreManager.ScoreManagerUpdate();
                comboManager.ComboUpdate();
                break;
        }
    }

    //ゲーム開始
    public void TapStart()
    {
        tapStart.SetActive(false);
        state = STATE.PLAY;
        AudioManager.instance.PlaySE("19_ゲームスタート");
        // Resets score, fish count and the add-score fade for the new round.
        ScoreManager.instance.Init();
    }

    public void ChangeState(STATE newState)
    {
        state = newState;
    }

    public void ChangeStateStop()
    {
        ChangeState(STATE.STOP);
        ballManager.OnPause();
    }

    public void ReleaseStop()
    {
        ChangeState(STATE.PLAY);
        ballManager.ReleasePause();
    }

    /// <summary>
    /// Returns to the state the leader button recorded when the skill fired, PLAY or LASTSKILL, and
    /// unpauses the balls.
    /// </summary>
    public void FinishLeaderSkill()
    {
        ChangeState(leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState());
        ballManager.ReleasePause();
    }

    /// <summary>
    /// Locks both the leader and stop buttons and hides the skill glow and skill limit, so no skill
    /// or pause can start after time is up.
    /// </summary>
    public void ChangeStateFinish()
    {
        ChangeState(STATE.FINISH);
        leaderNekoButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        leaderNekoButton.GetComponent<LeaderNekoButton>().OffEffect();
        finishObj.SetActive(true);
        ballManager.Finish();
        stopButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        leaderSkillManager.EndSkill();

        SetSkillLimitActive(false);
    }

    public void ChangeStateLastSkill()
    {
        ChangeState(STATE.LASTSKILL);
        leaderNekoButton.GetComponent<LeaderNekoButton>().OnLastSkill();
    }

    public bool CheckSkill()
    {
        return leaderNekoButton.GetComponent<LeaderNekoButton>().CheckSkill();
    }

    private void FishUpdate()
    {
        fishManager.FishUpdate();
        foreach (Transform fishMakerObj in fishMakerParent.transform)
        {
            fishMakerObj.GetComponent<FishMaker>().FishMakerUpdate();
        }
    }

    public void EnableCurtain()
    {
        leaderSkillCurtain.SetActive(true);
    }

    public void DisableCurtain()
    {
        leaderSkillCurtain.SetActive(false);
    }

    /// <summary>
    /// Returns the ball manager's own list object, so changes made through it affect the manager.
    /// </summary>
    public List<RemovableBall> GetRemovableList()
    {
        return ballManager.removableBallList;
    }

    public void SetSkillLimitActive(bool flag)
    {
        skillLimit.SetActive(flag);
    }

    public void PuzzleFinish()
    {
        DailyMissionManager.instance.SetDailyMissionScore();
        GameManager.instance.LoadScene("Result", 0.3f);
    }

    public enum STATE
    {
        LOAD,
        READY,
        TRADETIMING,    // bumb uses after this (from PLAY on) count; the READY drop does not
        PLAY,
        STOP,
        FINISH,
        LASTSKILL,
        LASTBONUS,
        SCENECHANGE
    }
}
