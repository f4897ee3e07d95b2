/*
 * Triggers the leader's skill from a UI button once enough balls have been erased. CheckSkill is
 * polled each frame by the active puzzle manager. It compares the erase counter with the leader's
 * threshold, and when the threshold is reached it enables the button with a sound and effect.
 * Pressing the button in PLAY spends the counter, puts the puzzle into STOP and records in next
 * the state that FinishLeaderSkill should return to. While the tutorial runs, presses and gauge
 * checks use the tutorial managers; otherwise they use the regular ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderNekoButton : MonoBehaviour
{
    [SerializeField]
    private NekoData neko;

    [SerializeField]
    private GameObject nekoImage;

    [SerializeField]
    private GameObject guage;

    /// <summary>
    /// The state the puzzle manager returns to through GetNextState when a leader skill ends: PLAY
    /// after a button press, LASTSKILL after OnLastSkill.
    /// </summary>
    private PuzzleManager.STATE next;

    /// <summary>
    /// CheckSkill sets this to true when the gauge fills, and firing the skill sets it back to
    /// false. Because of this, the full-gauge sound and effect play once per charge.
    /// </summary>
    private bool skillOn;

    [SerializeField]
    private GameObject effect;

    // Use this for initialization
    private void Awake()
    {
        neko = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
        nekoImage.GetComponent<Image>().sprite = neko.GetNekoImage();
        skillOn = false;
    }

    /// <summary>
    /// Fires the skill only while the active manager is in PLAY; a press in any other state does
    /// nothing.
    /// </summary>
    public void PushLeaderNekoButton()
    {
        // During the tutorial, the tutorial managers hold the state and the skill counter; after
        // it, the regular ones do.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialPuzzleManager instance = TutorialPuzzleManager.instance;
            if (instance.state == PuzzleManager.STATE.PLAY)
            {
                //ボール削除ストップ
                next = PuzzleManager.STATE.PLAY;
                skillOn = false;
                gameObject.GetComponent<Button>().interactable = false;
                // Spends the whole charge. SetBarLength below reads this zero and draws an empty
                // gauge, so the reset must come first.
                TutorialBallManager.instance.skill = 0;
                LeaderSkillManager.instance.SetUp(neko);
                // STOP pauses the balls and makes the manager run the skill effect wait until
                // FinishLeaderSkill restores the state in next.
                instance.ChangeStateStop();
                instance.EnableCurtain();
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADEREFFECT, new Vector2(0, 0));
                AudioManager.instance.PlaySE("11_スキル使用01");
                guage.GetComponent<SpecialGuage>().SetBarLength();

                PuzzleDataManager.instance.AddSkillCount();
                OffEffect();

                // Counts one skill use for an active mission order that tracks skill uses.
                if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.SKILLUSECOUNT))
                {
                    MissionOrderManager.instance.orderMission.AddNormaSkillUse(neko,1);
                }
            }
        }
        else
        {
            if (PuzzleManager.instance.state == PuzzleManager.STATE.PLAY)
            {
                //ボール削除ストップ
                next = PuzzleManager.STATE.PLAY;
                skillOn = false;
                gameObject.GetComponent<Button>().interactable = false;
                BallManager.instance.skill = 0;
                LeaderSkillManager.instance.SetUp(neko);
                PuzzleManager.instance.ChangeStateStop();
                PuzzleManager.instance.EnableCurtain();
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADEREFFECT, new Vector2(0, 0));
                AudioManager.instance.PlaySE("11_スキル使用01");
                guage.GetComponent<SpecialGuage>().SetBarLength();

                PuzzleDataManager.instance.AddSkillCount();
                OffEffect();

                if (MissionOrderManager.instance.order && MissionOrderManager.instance.CheckCategory(MissionData.MissionKind.SKILLUSECOUNT))
                {
                    MissionOrderManager.instance.orderMission.AddNormaSkillUse(neko, 1);
                }
            }
        }
        
    }

    /// <summary>
    /// Same activation as a press, but next is set to LASTSKILL so play resumes in the end-of-game
    /// skill phase. It neither checks the state or gauge nor counts a skill use.
    /// </summary>
    public void OnLastSkill()
    {
        next = PuzzleManager.STATE.LASTSKILL;
        gameObject.GetComponent<Button>().interactable = false;
        skillOn = false;
        BallManager.instance.skill = 0;
        LeaderSkillManager.instance.SetUp(neko);
        PuzzleManager.instance.ChangeStateStop();
        PuzzleManager.instance.EnableCurtain();
        FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LEADEREFFECT, new Vector2(0, 0));
        AudioManager.instance.PlaySE("11_スキル使用01");
        guage.GetComponent<SpecialGuage>().SetBarLength();

    }

    public PuzzleManager.STATE GetNextState()
    {
        return next;
    }

    //ゲージ満タンならSE鳴らして点滅
    public bool CheckSkill()
    {
        // The gauge is redrawn on every call, even when a charge is already held.
        guage.GetComponent<SpecialGuage>().SetBarLength();
        if (skillOn) return true;


        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            // Charged once the erase counter reaches the leader's erase threshold, e.g. 20 erased
            // against a threshold of 20.
            if (TutorialBallManager.instance.skill >= neko.GetComponent<NekoSkill>().GetEraseNum())
            {

                skillOn = true;
                gameObject.GetComponent<Button>().interactable = true;
                AudioManager.instance.PlaySE("10_スキルMAX");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.SKILLGAUGEMAX);
                return true;
            }
        }
        else
        {
            if (BallManager.instance.skill >= neko.GetComponent<NekoSkill>().GetEraseNum())
            {
                skillOn = true;
                gameObject.GetComponent<Button>().interactable = true;
                AudioManager.instance.PlaySE("10_スキルMAX");
                FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.SKILLGAUGEMAX);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the glow only while a charge is held; before CheckSkill sets skillOn this does
    /// nothing.
    /// </summary>
    public void OnEffect()
    {
        if (!skillOn)
        {
            return;
        }
        if (!effect.activeSelf)
        {
            effect.SetActive(true);
        }
    }

    public void OffEffect()
    {
        effect.SetActive(false);
    }
}
