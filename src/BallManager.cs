/*
 * Touch input builds a chain of slot indices, and ReleaseChain queues it as a RemovableBall.
 * RemoveUpdate counts the queued groups down and merges due cat groups with touching ones.
 * RemoveBall then refills their slots, feeds the gauge and results, and may turn the last slot
 * into a bumb. Pieces are always addressed by slot index, so chains and groups stay valid when
 * SetBall replaces a slot's object. Init and Ready must run before any update.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the board of the normal puzzle: the pieces, the pending clear groups, the clear count per
/// cat and the skill gauge. PuzzleManager ticks it by state. There is no physics: the pieces sit in
/// a width x height grid centred on the origin, and a cleared slot is refilled at once.
/// </summary>
public class BallManager : MonoBehaviour
{
    private static BallManager _instance;
    public static BallManager instance { get { return _instance; } }

    public enum SkillState
    {
        SKILLNONE,
        SKILLFISHUP,
    }

    /// <summary>
    /// Slot i holds the piece at column i % width and row i / width; SetBall replaces entries in
    /// place, so after Ready the count stays width*height.
    /// </summary>
    private List<GameObject> _ballManagerList = new List<GameObject>();
    public List<GameObject> ballManagerList { get { return _ballManagerList; } }

    /// <summary>
    /// Groups waiting to be cleared, each a list of slot indices; a group leaves this list once
    /// RemoveUpdate sets its checkFlag.
    /// </summary>
    private List<RemovableBall> _removableBallList = new List<RemovableBall>();
    public List<RemovableBall> removableBallList { get { return _removableBallList; } }

    /// <summary>
    /// Handed to PuzzleDataManager in Init; AddResult adds one to the entry of each cleared cat.
    /// </summary>
    private Dictionary<NekoData.NekoID, int> _removableBallNum = new Dictionary<NekoData.NekoID, int>();
    public Dictionary<NekoData.NekoID, int> removableBallNum { get { return _removableBallNum; } }

    //スキルゲージ
    public int skill;
    public SkillState skillState;

    //つながる距離
    [SerializeField]
    private float _maxDistance = 1.5f;
    public float maxDistance { get { return _maxDistance; } }

    private int _connectMax;
    public int connectMax { get { return _connectMax; } }

    protected NekoData _leader;
    public NekoData leader { get { return _leader; } }

    [SerializeField]
    protected DropBallManager dropBallManager;

    [SerializeField]
    private int width = 7;
    [SerializeField]
    private int height = 8;
    [SerializeField]
    private float space = 1.0f;

    //消えるのに必要な数、バンブが出る数
    [SerializeField]
    private int connectNum = 3;
    /// <summary>
    /// A cat chain of bumbConnect or more leaves a bumb in its last slot.
    /// </summary>
    [SerializeField]
    private int bumbConnect = 7;
    //つないでから消えるまで
    [SerializeField]
    private float delay = 0.5f;

    [SerializeField]
    private GameObject ballObj;
    //Bumb.Kind順
    [SerializeField]
    private GameObject[] bumbObj;
    [SerializeField]
    private GameObject connectCountEffect;
    [SerializeField]
    private GameObject fishMaker;
    [SerializeField]
    private Transform fishMakerParent;
    //終わりのロゴ (LogoSwipEffect)
    [SerializeField]
    private GameObject logo;

    //つないでいる玉
    private List<int> chain = new List<int>();

    protected virtual void Awake()
    {
        _instance = this;
    }

    public void ChangeColor(GameObject ball, float value)
    {
        GetComponent<ImageManager>().ChangeDiffuse(ball, value, false);
    }

    /// <summary>
    /// Picks the leader from the player's data and sets up DropBallManager, which DropBall relies
    /// on, so it must run before Ready.
    /// </summary>
    public virtual void Init()
    {
        _leader = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
        dropBallManager.Init(_leader);
        PuzzleDataManager.instance.SetRemovableBall(_removableBallNum);
    }

    //玉を並べる
    public void Ready()
    {
        // Slots are filled in index order, so SetBall appends each new piece and the list ends
        // with width*height entries.
        for (int i = 0; i < width * height; i++)
        {
            DropBall(i);
        }
    }

    public void ReadyUpdate()
    {
        BoundUpdate();
    }

    public virtual void PlayUpdate()
    {
        TouchUpdate();
        RemoveUpdate();
        BoundUpdate();
    }

    /// <summary>
    /// After the last skill's balls are gone the last bonus goes on.
    /// </summary>
    public void LastSkillUpdate()
    {
        RemoveUpdate();
        BoundUpdate();
        if (removableBallList.Count == 0)
        {
            PuzzleManager.instance.ChangeState(PuzzleManager.STATE.LASTBONUS);
        }
    }

    /// <summary>
    /// Last bonus: a full gauge fires the last skill; otherwise the bumbs left fire one by one, and
    /// the round ends 5 s after the combo runs out.
    /// </summary>
    public void LastUpdate()
    {
        RemoveUpdate();
        BoundUpdate();
        if (skill >= _leader.skill.GetEraseNum())
        {
            PuzzleManager.instance.ChangeStateLastSkill();
            return;
        }
        // Firing waits until no group is pending, and Find returns the bumb with the lowest slot
        // index.
        if (removableBallList.Count == 0)
        {
            GameObject bumb = ballManagerList.Find(obj => obj.GetComponent<Ball>().ballKind == Ball.KIND.BUMB);
            if (bumb != null)
            {
                bumb.GetComponent<Bumb>().Action();
            }
        }
        if (TimerCount.instance.LastBonusTimerCountUpdate(ComboManager.instance))
        {
            logo.SetActive(true);
            PuzzleManager.instance.ChangeState(PuzzleManager.STATE.SCENECHANGE);
        }
    }

    //つないでいる途中ならやめる
    public void OnPause()
    {
        // Pausing cancels a half-drawn chain and restores its colours, so no chain survives the
        // pause.
        ReleaseChain(true);
    }

    public virtual void ReleasePause()
    {
        // The board only moves in its updates, so there is nothing to resume.
    }

    public virtual void Finish()
    {
        ReleaseChain(true);
    }

    /// <summary>
    /// A press on a bumb fires it; a press on a cat starts a chain, a drag adds the same cat within
    /// maxDistance of the last one, and the release queues a chain of connectNum or more.
    /// </summary>
    private void TouchUpdate()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            int index = FindBall(pos);
            if (index < 0)
            {
                return;
            }
            if (ballManagerList[index].GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                ballManagerList[index].GetComponent<Bumb>().Action();
                return;
            }
            AddChain(index);
        }
        else if (Input.GetMouseButton(0) && chain.Count > 0)
        {
            int index = FindBall(pos);
            // Slots already in the chain are skipped, so dragging back over a piece neither adds
            // nor removes it.
            if (index < 0 || chain.Contains(index))
            {
                return;
            }
            Ball ball = ballManagerList[index].GetComponent<Ball>();
            Ball last = ballManagerList[chain[chain.Count - 1]].GetComponent<Ball>();
            // The new piece must be the same cat as the last one added (ballID) and within
            // maxDistance of it, measured centre to centre. With space 1.0 and maxDistance 1.5,
            // side neighbours (1.0) and diagonal neighbours (about 1.41) connect, but a piece two
            // slots away (2.0) does not.
            if (ball.ballKind == Ball.KIND.NEKO && ball.ballID == last.ballID && last.CheckDistance(ball.gameObject, maxDistance))
            {
                AddChain(index);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Releasing with fewer than connectNum pieces cancels: with connectNum 3, a chain of 2
            // only has its colours restored.
            ReleaseChain(chain.Count < connectNum);
        }
    }

    // 指の下の、消える予定でない玉
    private int FindBall(Vector2 pos)
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            GameObject obj = ballManagerList[i];
            // Pieces already queued for clearing are ignored; the hit test measures distance from
            // the piece's centre against its circle collider radius and uses no physics query.
            if (!obj.GetComponent<Ball>().removableFlag && Vector2.Distance(pos, obj.transform.position) < obj.GetComponent<CircleCollider2D>().radius)
            {
                return i;
            }
        }
        return -1;
    }

    private void AddChain(int index)
    {
        chain.Add(index);
        ChangeColor(ballManagerList[index], 0.5f);
    }

    private void ReleaseChain(bool cancel)
    {
        if (chain.Count == 0)
        {
            return;
        }
        if (cancel)
        {
            for (int i = 0; i < chain.Count; i++)
            {
                ChangeColor(ballManagerList[chain[i]], 1.0f);
            }
        }
        else
        {
            RemovableBall rb = new RemovableBall();
            // The group takes the first piece's ballID as its cat; the drag rule makes every piece
            // in the chain share it.
            rb.Init(chain, delay, ballManagerList[chain[0]].GetComponent<Ball>().ballID, RemovableBall.KIND.NEKO);
            for (int i = 0; i < chain.Count; i++)
            {
                ballManagerList[chain[i]].GetComponent<Ball>().removableFlag = true;
            }
            removableBallList.Add(rb);
        }
        chain.Clear();
    }

    /// <summary>
    /// Counts the groups down (frozen while a chain is held) and clears those that are due,
    /// together with the same cat's groups within reach.
    /// </summary>
    private void RemoveUpdate()
    {
        for (int i = 0; i < removableBallList.Count; i++)
        {
            // Every group counts down before any is checked, so groups that fall due in the same
            // frame are handled in one pass.
            removableBallList[i].CountDown(chain.Count > 0);
        }
        for (int i = 0; i < removableBallList.Count; i++)
        {
            // A group is cleared only when it is due (flag) and not yet consumed (checkFlag), so a
            // group merged into an earlier one is not cleared again.
            if (!removableBallList[i].flag || removableBallList[i].checkFlag)
            {
                continue;
            }
            RemovableBall remove = new RemovableBall();
            remove.Copy(removableBallList[i]);
            removableBallList[i].checkFlag = true;
            // Only cat groups merge; bumb and skill groups are cleared on their own.
            for (int j = 0; remove.listKind == RemovableBall.KIND.NEKO && j < removableBallList.Count; j++)
            {
                if (remove.CheckChain(removableBallList[j], this))
                {
                    // A matching group's slot indices are appended and it is marked consumed, so
                    // the outer loop skips it.
                    remove.removableList.AddRange(removableBallList[j].removableList);
                    removableBallList[j].checkFlag = true;
                    // 広がったので最初から探し直す
                    j = -1;
                }
            }
            // The merged group is cleared as one, so its full size counts for the connect count,
            // the fish and bumb creation.
            RemoveBall(remove);
        }
        // All consumed groups, cleared or merged, leave the queue together after the loop, so
        // indices into the list stay stable while it runs.
        removableBallList.RemoveAll(list => list.checkFlag);
    }

    private void RemoveBall(RemovableBall list)
    {
        List<NekoData> erase = new List<NekoData>();
        // The group's last slot, whose position is read before the slot is refilled, anchors the
        // connect effect and the fish and receives any new bumb.
        int last = list.removableList[list.removableList.Count - 1];
        Vector3 pos = ballManagerList[last].transform.position;
        for (int i = 0; i < list.removableList.Count; i++)
        {
            int index = list.removableList[i];
            Ball ball = ballManagerList[index].GetComponent<Ball>();
            if (list.listKind == RemovableBall.KIND.SKILLADDBUMB)
            {
                // Skill-added bumbs replace pieces in place; nothing is counted or scored for
                // them.
                SetBall(index, bumbObj[list.ballID]);
                continue;
            }
            if (ball.ballKind == Ball.KIND.NEKO)
            {
                // Only cats count toward the gauge and results; a bumb caught in the group is
                // replaced without being counted.
                erase.Add(dropBallManager.GetDropNekoData(ball.ballID));
            }
            DropBall(index);
        }
        if (list.listKind == RemovableBall.KIND.SKILLADDBUMB)
        {
            return;
        }
        // スキルで消した分はゲージにならない
        if (list.listKind != RemovableBall.KIND.SKILL)
        {
            // Example: a chain of 5 cats adds 5 to skill.
            skill += erase.Count;
        }
        AddResult(list, erase, pos);

        // 長くつないだら最後の玉がバンブになる (2つ長いごとに次の種類)
        int count = list.removableList.Count;
        if (list.listKind == RemovableBall.KIND.NEKO && count >= bumbConnect)
        {
            // With bumbConnect 7, chains of 7 or 8 give kind 0, chains of 9 or 10 give kind 1, and
            // so on, capped at RAINBOW. bumbObj must be in Bumb.Kind order for the index to match.
            int kind = Mathf.Min((count - bumbConnect) / 2, (int)Bumb.Kind.RAINBOW);
            // The new bumb gets the cleared cat's ID as text, the same name Ball.SetUp gives that
            // cat's pieces.
            SetBall(last, bumbObj[kind]).GetComponent<Bumb>().SetTradeBallName(erase[0].id.ToString());
        }
    }

    /// <summary>
    /// Score, combo, per-cat counts, connect count, fish and the ordered mission of a cleared group.
    /// </summary>
    protected virtual void AddResult(RemovableBall list, List<NekoData> erase, Vector3 pos)
    {
        MissionOrderManager order = MissionOrderManager.instance;
        for (int i = 0; i < erase.Count; i++)
        {
            _removableBallNum[erase[i].id]++;
            if (order.order)
            {
                order.orderMission.AddNormaNekoErase(erase[i], 1);
            }
        }
        ComboManager.instance.AddCombo();
        ScoreManager.instance.AddScore(erase.Count, true, list.listKind == RemovableBall.KIND.NEKO ? erase[0] : null);

        if (list.listKind == RemovableBall.KIND.BUMB && order.order && order.CheckCategory(MissionData.MissionKind.BUMBUSECOUNT))
        {
            order.orderMission.AddNormaBumbUse((Bumb.Kind)list.ballID, 1);
        }
        if (list.listKind != RemovableBall.KIND.NEKO)
        {
            return;
        }

        int count = list.removableList.Count;
        // Example: after a 6-chain, a later 5-chain leaves connectMax at 6 and reports nothing.
        if (count > _connectMax)
        {
            _connectMax = count;
            PuzzleDataManager.instance.SetConnectMax(count);
        }
        if (order.order && order.CheckCategory(MissionData.MissionKind.CONNECTNUM))
        {
            order.orderMission.AddNormaConnectNum(count);
        }
        Instantiate(connectCountEffect, pos, Quaternion.identity, transform).GetComponent<ConnectCountEffect>().SetUp(count);
        // 6つから魚 (数はFishMakerの表)
        if (count >= 6)
        {
            Instantiate(fishMaker, pos, Quaternion.identity, fishMakerParent).GetComponent<FishMaker>().SetUp(count);
        }
    }

    // 次の猫を落とす
    private void DropBall(int index)
    {
        int id = dropBallManager.DropBallSelect();
        // DropBallSelect picks the cat index, and the same index gives the NekoData used for the
        // sprite and the name.
        SetBall(index, ballObj).GetComponent<Ball>().SetUp(id, dropBallManager.GetDropNekoData(id));
    }

    // index番目のマスの玉を置きかえる
    private GameObject SetBall(int index, GameObject prefab)
    {
        // Centres the grid on the world origin: with width 7 and space 1.0, column 0 sits at x =
        // -3 and column 6 at x = 3; with height 8, row 0 sits at y = -3.5 and row 7 at y = 3.5.
        Vector2 pos = new Vector2((index % width - (width - 1) / 2.0f) * space, (index / width - (height - 1) / 2.0f) * space);
        GameObject obj = Instantiate(prefab, pos, Quaternion.identity, transform);
        // An existing slot destroys its old piece and keeps the same index; otherwise the piece is
        // appended, as when Ready fills the board in order.
        if (index < ballManagerList.Count)
        {
            Destroy(ballManagerList[index]);
            ballManagerList[index] = obj;
        }
        else
        {
            ballManagerList.Add(obj);
        }
        obj.GetComponent<BoundAnim>().SetAnim();
        return obj;
    }

    private void BoundUpdate()
    {
        for (int i = 0; i < ballManagerList.Count; i++)
        {
            ballManagerList[i].GetComponent<BoundAnim>().BoundUpdate();
        }
    }
}
