/*
 * Runs a leader skill in stages. SetUp stores the leader and raises flag and effectFlag, and
 * SkillEffectWaitUpdate then counts effectFrame down. At zero it either runs the last skill, which
 * marks balls near the origin for removal when the leader button's next state is LASTSKILL, or
 * plays the neko's skill effect. OnEffectFinish applies the skill: most nekos finish at once,
 * while NEKO5 and NEKO18 stay active until SkillUpdate runs the timer from SetSkillTimer down and
 * calls EndSkill. Each stage goes to the tutorial managers until tutorialState reaches
 * TUTORIAL_END, otherwise to the normal ones.
 */
using UnityEngine;

public class LeaderSkillManager : MonoBehaviour {

    // シングルトン宣言
    private static LeaderSkillManager _instance = null;
    /// <summary>
    /// Set by the first Awake and null before that, so callers must not use it earlier.
    /// </summary>
    public static LeaderSkillManager instance { get { return _instance; } }


    /// <summary>
    /// True from SetUp until the skill is over; it is cleared in OnEffectFinish for instant skills,
    /// in the LASTSKILL path, or by EndSkill for timed ones. SkillUpdate and EndSkill do nothing
    /// while it is false.
    /// </summary>
    bool flag;
    /// <summary>
    /// Gates SkillEffectWaitUpdate; it is cleared before the effect starts, so the effect plays
    /// once per SetUp.
    /// </summary>
    bool effectFlag;
    /// <summary>
    /// The neko given to SetUp; SetEffect, the delayed effect, OnEffectFinish and UseSkill all read
    /// it.
    /// </summary>
    NekoData leader;
    /// <summary>
    /// Seconds left on a timed skill, written only by SetSkillTimer and SkillUpdate. While flag is
    /// set, a value at or below zero makes the next SkillUpdate call EndSkill.
    /// </summary>
    float time;
    /// <summary>
    /// Delay before the effect, counted in SkillEffectWaitUpdate calls rather than seconds.
    /// </summary>
    int effectFrame;

    /// <summary>
    /// Shown when a timed skill starts in OnEffectFinish and hidden again by EndSkill.
    /// </summary>
    [SerializeField]
    GameObject effectTime;

    // Use this for initialization

    void Awake()
    {
        // Only the first instance becomes the singleton; any later one destroys its own
        // GameObject.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Init()
    {
    }

    /// <summary>
    /// Instant skills clear flag in OnEffectFinish, so after them this returns at once.
    /// </summary>
    public void SkillUpdate()
    {
        if (flag == false)
        {
            return;
        }
        // The check and the decrement happen in separate calls: with a timer of 0.05 and
        // 0.02-second frames, time goes 0.03, 0.01, -0.01, and EndSkill runs on the fourth call.
        if(time <= 0)
        {
            EndSkill();
        }
        else
        {
            time -= Time.deltaTime;
        }
    }

    public void SkillEffectWaitUpdate()
    {
        if (effectFlag == false)
        {
            return;
        }
        // Each call takes one frame off, so with effectFrame 30 the effect starts on the thirtieth
        // call after SetUp.
        effectFrame--;
        if(effectFrame <= 0)
        {
            // Cleared first so later calls return at once and the effect starts only once.
            effectFlag = false;
            AddLeaderSkillEffect(leader);
        }
    }

    /// <summary>
    /// Must run before the effect or OnEffectFinish, since both read leader. SetEffect sets the
    /// effect's delay here.
    /// </summary>
    public void SetUp(NekoData neko)
    {
        // SetEffect runs last because it switches on leader, which must be stored first.
        flag = true;
        effectFlag = true;
        leader = neko;
        SetEffect();
    }

    void SetEffect()
    {
        // Each of the 23 listed ids waits 30 calls. An id not listed leaves effectFrame at its
        // last value, which is zero or below before any use or after a finished wait, so the
        // effect would start on the next SkillEffectWaitUpdate call.
        switch (leader.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO2:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO3:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO4:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO5:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO6:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO7:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO8:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO9:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO10:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO11:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO12:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO13:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO14:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO15:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO16:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO17:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO18:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO19:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO20:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO21:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO22:
                effectFrame = 30;
                break;
            case NekoData.NekoID.ID_NEKO23:
                effectFrame = 30;
                break;
            default:
                break;
        }
    }

    void AddLeaderSkillEffect(NekoData neko)
    {
        // Until the tutorial has ended, the whole step goes to the tutorial variant, which checks
        // the tutorial manager's button instead.
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            AddLeaderSkillEffectTutorial(neko);
            return;
        }

        // This check comes before the per-neko switch, so when the button's next state is
        // LASTSKILL the neko's own effect is not played. flag is cleared here because no timer
        // phase follows. LastSkill marks and queues the balls near the origin, then the puzzle
        // manager is told the skill is finished and the curtain is enabled.
        if (PuzzleManager.instance.leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState() == PuzzleManager.STATE.LASTSKILL)
        {
            AudioManager.instance.PlaySE("11_スキル使用02");
            flag = false;
            LastSkill();
            PuzzleManager.instance.FinishLeaderSkill();
            PuzzleManager.instance.EnableCurtain();
            return;
        }

        // Each NEKOn plays the same sound and asks EffectMaker for LEADERSKILLn. FindObjectOfType
        // searches the scene on every call, so an EffectMaker must be present. An id outside the
        // cases plays nothing.
        switch (neko.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL1);
                break;
            case NekoData.NekoID.ID_NEKO2:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL2);
                break;
            case NekoData.NekoID.ID_NEKO3:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL3);
                break;
            case NekoData.NekoID.ID_NEKO4:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL4);
                break;
            case NekoData.NekoID.ID_NEKO5:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL5);
                break;
            case NekoData.NekoID.ID_NEKO6:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL6);
                break;
            case NekoData.NekoID.ID_NEKO7:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL7);
                break;
            case NekoData.NekoID.ID_NEKO8:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL8);
                break;
            case NekoData.NekoID.ID_NEKO9:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL9);
                break;
            case NekoData.NekoID.ID_NEKO10:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL10);
                break;
            case NekoData.NekoID.ID_NEKO11:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL11);
                break;
            case NekoData.NekoID.ID_NEKO12:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL12);
                break;
            case NekoData.NekoID.ID_NEKO13:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL13);
                break;
            case NekoData.NekoID.ID_NEKO14:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL14);
                break;
            case NekoData.NekoID.ID_NEKO15:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL15);
                break;
            case NekoData.NekoID.ID_NEKO16:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL16);
                break;
            case NekoData.NekoID.ID_NEKO17:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL17);
                break;
            case NekoData.NekoID.ID_NEKO18:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL18);
                break;
            case NekoData.NekoID.ID_NEKO19:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL19);
                break;
            case NekoData.NekoID.ID_NEKO20:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL20);
                break;
            case NekoData.NekoID.ID_NEKO21:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL21);
                break;
            case NekoData.NekoID.ID_NEKO22:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL22);
                break;
            case NekoData.NekoID.ID_NEKO23:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL23);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same flow as AddLeaderSkillEffect, with TutorialPuzzleManager used both for the button state
    /// and for finishing; the button is still compared against PuzzleManager.STATE.LASTSKILL.
    /// </summary>
    void AddLeaderSkillEffectTutorial(NekoData neko)
    {
        if (TutorialPuzzleManager.instance.leaderNekoButton.GetComponent<LeaderNekoButton>().GetNextState() == PuzzleManager.STATE.LASTSKILL)
        {
            AudioManager.instance.PlaySE("11_スキル使用02");
            flag = false;
            LastSkill();
            TutorialPuzzleManager.instance.FinishLeaderSkill();
            TutorialPuzzleManager.instance.EnableCurtain();
            return;
        }

        switch (neko.id)
        {
            case NekoData.NekoID.ID_NEKO1:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL1);
                break;
            case NekoData.NekoID.ID_NEKO2:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL2);
                break;
            case NekoData.NekoID.ID_NEKO3:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL3);
                break;
            case NekoData.NekoID.ID_NEKO4:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL4);
                break;
            case NekoData.NekoID.ID_NEKO5:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL5);
                break;
            case NekoData.NekoID.ID_NEKO6:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL6);
                break;
            case NekoData.NekoID.ID_NEKO7:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL7);
                break;
            case NekoData.NekoID.ID_NEKO8:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL8);
                break;
            case NekoData.NekoID.ID_NEKO9:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL9);
                break;
            case NekoData.NekoID.ID_NEKO10:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL10);
                break;
            case NekoData.NekoID.ID_NEKO11:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL11);
                break;
            case NekoData.NekoID.ID_NEKO12:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL12);
                break;
            case NekoData.NekoID.ID_NEKO13:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL13);
                break;
            case NekoData.NekoID.ID_NEKO14:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL14);
                break;
            case NekoData.NekoID.ID_NEKO15:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL15);
                break;
            case NekoData.NekoID.ID_NEKO16:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL16);
                break;
            case NekoData.NekoID.ID_NEKO17:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL17);
                break;
            case NekoData.NekoID.ID_NEKO18:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL18);
                break;
            case NekoData.NekoID.ID_NEKO19:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL19);
                break;
            case NekoData.NekoID.ID_NEKO20:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL20);
                break;
            case NekoData.NekoID.ID_NEKO21:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL21);
                break;
            case NekoData.NekoID.ID_NEKO22:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL22);
                break;
            case NekoData.NekoID.ID_NEKO23:
                AudioManager.instance.PlaySE("11_スキル使用02");
                FindObjectOfType<EffectMaker>().AddSkillEffect(EffectManager.EffectID.LEADERSKILL23);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Needs leader from SetUp. Instant skills clear flag, apply the skill and finish. NEKO5 and
    /// NEKO18 apply the skill but keep flag set, start the looping sound that EndSkill later stops
    /// by the same name, show effectTime and call SetSkillLimitActive(true), so SkillUpdate can
    /// count time down. Any other id does nothing and leaves flag set.
    /// </summary>
    public void OnEffectFinish()
    {
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            OnEffectFinishTutorial();
            return;
        }

        switch (leader.id)
        {
            case NekoData.NekoID.ID_NEKO1:
            case NekoData.NekoID.ID_NEKO2:
            case NekoData.NekoID.ID_NEKO3:
            case NekoData.NekoID.ID_NEKO4:
            case NekoData.NekoID.ID_NEKO6:
            case NekoData.NekoID.ID_NEKO7:
            case NekoData.NekoID.ID_NEKO8:
            case NekoData.NekoID.ID_NEKO9:
            case NekoData.NekoID.ID_NEKO10:
            case NekoData.NekoID.ID_NEKO11:
            case NekoData.NekoID.ID_NEKO12:
            case NekoData.NekoID.ID_NEKO13:
            case NekoData.NekoID.ID_NEKO14:
            case NekoData.NekoID.ID_NEKO15:
            case NekoData.NekoID.ID_NEKO16:
            case NekoData.NekoID.ID_NEKO17:
            case NekoData.NekoID.ID_NEKO19:
            case NekoData.NekoID.ID_NEKO20:
            case NekoData.NekoID.ID_NEKO21:
            case NekoData.NekoID.ID_NEKO22:
            case NekoData.NekoID.ID_NEKO23:
                flag = false;
                UseSkill();
                PuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO5:
            case NekoData.NekoID.ID_NEKO18:      // 時限系
                UseSkill();
                AudioManager.instance.PlaySELoop("14_スキル（持続時間系）");
                PuzzleManager.instance.FinishLeaderSkill();
                effectTime.SetActive(true);
                PuzzleManager.instance.SetSkillLimitActive(true);
                break;
        }
    }

    /// <summary>
    /// Same grouping as OnEffectFinish against TutorialPuzzleManager, except that
    /// SetSkillLimitActive is called before effectTime is shown. It is public and reads leader
    /// without checking tutorialState itself.
    /// </summary>
    public void OnEffectFinishTutorial()
    {
        switch (leader.id)
        {
            case NekoData.NekoID.ID_NEKO1:
            case NekoData.NekoID.ID_NEKO2:
            case NekoData.NekoID.ID_NEKO3:
            case NekoData.NekoID.ID_NEKO4:
            case NekoData.NekoID.ID_NEKO6:
            case NekoData.NekoID.ID_NEKO7:
            case NekoData.NekoID.ID_NEKO8:
            case NekoData.NekoID.ID_NEKO9:
            case NekoData.NekoID.ID_NEKO10:
            case NekoData.NekoID.ID_NEKO11:
            case NekoData.NekoID.ID_NEKO12:
            case NekoData.NekoID.ID_NEKO13:
            case NekoData.NekoID.ID_NEKO14:
            case NekoData.NekoID.ID_NEKO15:
            case NekoData.NekoID.ID_NEKO16:
            case NekoData.NekoID.ID_NEKO17:
            case NekoData.NekoID.ID_NEKO19:
            case NekoData.NekoID.ID_NEKO20:
            case NekoData.NekoID.ID_NEKO21:
            case NekoData.NekoID.ID_NEKO22:
            case NekoData.NekoID.ID_NEKO23:
                flag = false;
                UseSkill();
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                break;
            case NekoData.NekoID.ID_NEKO5:
            case NekoData.NekoID.ID_NEKO18:      // 時限系
                UseSkill();
                AudioManager.instance.PlaySELoop("14_スキル（持続時間系）");
                TutorialPuzzleManager.instance.FinishLeaderSkill();
                TutorialPuzzleManager.instance.SetSkillLimitActive(true);
                effectTime.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Applies the leader's skill object; leader must be set, so SetUp has to run first.
    /// </summary>
    public void UseSkill()
    {
        leader.skill.Use();
    }

    /// <summary>
    /// timer is in seconds, since SkillUpdate subtracts Time.deltaTime from it; a value of zero or
    /// less ends an active skill on the next SkillUpdate.
    /// </summary>
    public void SetSkillTimer(float timer)
    {
        time = timer;
    }

    /// <summary>
    /// Until the tutorial has ended, the ball scan runs on TutorialBallManager instead.
    /// </summary>
    void LastSkill()
    {
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            LastSkillTutorial();
            return;
        }


        // Balls are picked by the distance of their world position from the origin, with z
        // dropped: a ball at (1.2, 1.2) is about 1.70 away and taken, one at (1.5, 1.5) is about
        // 2.12 away and skipped.
        float radius = 1.8f;

        BallManager bm = BallManager.instance;
        // All balls found go into one RemovableBall group of kind SKILL, holding indices into
        // ballManagerList.
        RemovableBall rb = new RemovableBall();
        rb.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < bm.ballManagerList.Count; i++)
        {
            GameObject obj = bm.ballManagerList[i];
            float dist = Vector2.Distance(Vector2.zero, obj.transform.position);
            if (dist > radius)
            {
                continue;
            }
            // Balls already marked removable are skipped so none lands in two groups; inactive
            // ones are skipped as well.
            if (obj.GetComponent<Ball>().removableFlag == true)
            {
                continue;
            }
            if (obj.activeSelf == false)
            {
                continue;
            }
            rb.removableList.Add(i);
            // SetRemovable is called as each index is added, so the group's indices and the balls'
            // removable flags stay in step.
            obj.GetComponent<Ball>().SetRemovable();
        }
        // An empty group is not queued, so a last skill that finds no balls adds nothing to
        // removableBallList.
        if (rb.removableList.Count > 0)
        {
            bm.removableBallList.Add(rb);
        }
    }

    /// <summary>
    /// Same scan as LastSkill, over TutorialBallManager's lists.
    /// </summary>
    void LastSkillTutorial()
    {

        float radius = 1.8f;

        TutorialBallManager bm = TutorialBallManager.instance;
        RemovableBall rb = new RemovableBall();
        rb.Init(null, 0.1f, 0, RemovableBall.KIND.SKILL);
        for (int i = 0; i < bm.ballManagerList.Count; i++)
        {
            GameObject obj = bm.ballManagerList[i];
            float dist = Vector2.Distance(Vector2.zero, obj.transform.position);
            if (dist > radius)
            {
                continue;
            }
            if (obj.GetComponent<Ball>().removableFlag == true)
            {
                continue;
            }
            if (obj.activeSelf == false)
            {
                continue;
            }
            rb.removableList.Add(i);
            obj.GetComponent<Ball>().SetRemovable();
        }
        if (rb.removableList.Count > 0)
        {
            bm.removableBallList.Add(rb);
        }
    }

    /// <summary>
    /// Ends a timed skill. The flag guard makes repeated calls do nothing, and so does any call
    /// after an instant skill has cleared flag. It resets skillState to SKILLNONE, stops the
    /// looping sound started in OnEffectFinish and hides effectTime.
    /// </summary>
    public void EndSkill()
    {
        if (flag == false)
        {
            return;
        }
        flag = false;
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialBallManager.instance.skillState = TutorialBallManager.SkillState.SKILLNONE;
        }
        else
        {
            // Each ball manager keeps its own skillState, so only the one matching the current
            // tutorialState is reset.
            BallManager.instance.skillState = BallManager.SkillState.SKILLNONE;
        }
        AudioManager.instance.StopSE("14_スキル（持続時間系）");

        effectTime.SetActive(false);
    }
}
