/*
 * Runs the tutorial puzzle with the same state values and state-change methods as PuzzleManager.
 * It works over the tutorial ball manager and has no timer, score, combo or fish updates. It goes
 * from LOAD straight to PLAY once the skill effect bundle is downloaded, with no tap to start.
 * LeaderNekoButton presses and gauge checks call it while the tutorial runs, and FinishLeaderSkill
 * returns to the state that button recorded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialPuzzleManager : MonoBehaviour
{
    private static TutorialPuzzleManager _instance = null;
    public static TutorialPuzzleManager instance { get { return _instance; } }

    private TutorialBallManager ballManager;
    private LeaderSkillManager leaderSkillManager;

    [SerializeField]
    public GameObject leaderNekoButton;
    [SerializeField]
    private GameObject leaderSkillCurtain;

    /// <summary>
    /// Not set in Init, so unless assigned in the scene it starts at LOAD, the enum's first value.
    /// </summary>
    public PuzzleManager.STATE state;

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
        ballManager = FindObjectOfType<TutorialBallManager>();
        leaderSkillManager = FindObjectOfType<LeaderSkillManager>();
        ballManager.Init();
        assetBundleDownloaderSkillEffect.DownloadAssetBundle();
    }

    private void Update()
    {
        switch (state)
        {
            case PuzzleManager.STATE.LOAD:
                if (assetBundleDownloaderSkillEffect.isCompletedDownload)
                {
                    loading.SetActive(false);
                    // The loading object is deactivated and then destroyed, not kept for reuse.
                    Destroy(loading);
                    state = PuzzleManager.STATE.PLAY;
                }
                break;
            case PuzzleManager.STATE.PLAY:
                ballManager.PlayUpdate();
                CheckSkill();
                //リーダーのスキルに入ってるかの確認
                leaderSkillManager.SkillUpdate();
                break;
            case PuzzleManager.STATE.STOP:
                leaderSkillManager.SkillEffectWaitUpdate();
                break;
            // In FINISH only the gauge check runs.
            case PuzzleManager.STATE.FINISH:
                CheckSkill();
                break;
            case PuzzleManager.STATE.LASTSKILL:
                ballManager.LastSkillUpdate();
                break;
            case PuzzleManager.STATE.LASTBONUS:
                ballManager.LastUpdate();
                break;
        }
    }

    public void ChangeState(PuzzleManager.STATE newState)
    {
        state = newState;
    }

    public void ChangeStateStop()
    {
        ChangeState(PuzzleManager.STATE.STOP);
        ballManager.OnPause();
    }

    public void ReleaseStop()
    {
        ChangeState(PuzzleManager.STATE.PLAY);
        ballManager.ReleasePause();
    }

    public void FinishLeaderSkill()
    {
        ChangeState(leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState());
        ballManager.ReleasePause();
    }

    /// <summary>
    /// Unlike PuzzleManager, it leaves the stop button, skill glow and skill limit as they are.
    /// </summary>
    public void ChangeStateFinish()
    {
        ChangeState(PuzzleManager.STATE.FINISH);
        leaderNekoButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        ballManager.Finish();
        leaderSkillManager.EndSkill();
    }

    public void ChangeStateLastSkill()
    {
        ChangeState(PuzzleManager.STATE.LASTSKILL);
        leaderNekoButton.GetComponent<LeaderNekoButton>().OnLastSkill();
    }

    public bool CheckSkill()
    {
        return leaderNekoButton.GetComponent<LeaderNekoButton>().CheckSkill();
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
    /// Returns the tutorial ball manager's own list object, so changes made through it affect that
    /// manager.
    /// </summary>
    public List<RemovableBall> GetRemovableList()
    {
        return ballManager.removableBallList;
    }

    public void SetSkillLimitActive(bool flag)
    {
        skillLimit.SetActive(flag);
    }
}
