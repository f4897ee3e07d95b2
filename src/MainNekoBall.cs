/*
 * Drives one ball on the main screen that shows a cat, or at index 4 a present, and bounces inside
 * a fixed box. SetUp picks the image. Update does nothing while BoardMaker has a child; otherwise
 * it runs Touch, Deceleration, the current MODE's handler and CheckBoundary in that order. A press
 * within range starts TAP: release or leaving range within 10 frames is a tap, while a longer hold
 * becomes DRAG, which follows the pointer until release throws the ball.
 * MainNekoBallManager.tapNekoBall lets only one ball hold a press.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MainNekoBall : MonoBehaviour
{
    /// <summary>
    /// Index given by SetUp: 0 shows the player's leader, and 4 is the present ball.
    /// </summary>
    public int id;
    public enum MODE
    {
        NORMAL,
        TAP,
        DRAG,
    };

    [SerializeField]
    private MainNekoBallManager mainNekoBallManager;

    /// <summary>
    /// Direction of travel, multiplied by speed each frame. SetUp gives each component a random
    /// value from -1 to 1, so it is not unit length until a throw normalizes it.
    /// </summary>
    private Vector2 vec;
    [SerializeField]
    private float speedMin = 1.0f;
    [SerializeField]
    private float speedMax = 5.0f;
    private float speed = 1.0f;

    [SerializeField]
    private float rot = 0.2f;

    private NekoData neko;
    private bool flag;
    /// <summary>
    /// Maximum world distance between pointer and ball centre for a press to grab the ball or for a
    /// tap to stay on it.
    /// </summary>
    [SerializeField]
    public float range = 0.5f;

    MODE mode = MODE.NORMAL;
    int frame = 0;

    /// <summary>
    /// Local position before the latest drag step; Throw derives direction and speed from the
    /// change since then.
    /// </summary>
    Vector2 pos;

    string soundFile;

    [SerializeField]
    Sprite[] advertisement = null;

    bool advertisementBall = false;

    // Use this for initialization
    public void SetUp(int index, List<NekoData.NekoID> useNeko)
    {
        id = index;
        speed = speedMin;
        frame = 0;
        mode = MODE.NORMAL;
        pos = new Vector2();

        vec = new Vector2(UnityEngine.Random.Range(-100f, 100f) / 100f, UnityEngine.Random.Range(-100f, 100f) / 100f);

        // 自分のネコボール画像を大事にしてもらうための
        if (id == 0)
        {
            // セットされているネコを取得する
            neko = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
        }
        else
        {
            // Index 4 shows a random ad sprite (advertisement must not be empty) and returns
            // early, skipping the cat setup below. If MainManager already records a claimed
            // present, the ball is hidden; otherwise a present kind is drawn.
            if (index == 4)
            {
                advertisementBall = true;
                soundFile = "ID001_006";
                int adEventNum = UnityEngine.Random.Range(0, advertisement.Length);
                gameObject.GetComponent<Image>().sprite = advertisement[adEventNum];
                if (MainManager.instance.advertisement) {
                    gameObject.SetActive(false);
                    return;
                }
                else {
                    SelectPresent();
                    return;
                }
            }
            else {
                // Taking and removing a random entry gives each ball set up from the same list a
                // different cat; the list must not be empty, since Random.Range(0, 0) returns 0
                // and indexing an empty list throws.
                int randomIndex = UnityEngine.Random.Range(0, useNeko.Count);
                neko = NekoDataManager.instance.GetNekoData(useNeko[randomIndex]);
                useNeko.RemoveAt(randomIndex);
            }

        }
        soundFile = neko.wSoundFile;
        gameObject.GetComponent<Image>().sprite = neko.GetNekoImage();
    }

    void Update()
    {
        // Any child under BoardMaker freezes every ball: no input, movement or deceleration runs.
        if (FindObjectOfType<BoardMaker>().transform.childCount > 0)
        {
            return;
        }


        Touch();
        Deceleration();

        switch (mode)
        {
            case MODE.NORMAL:
                ModeNormalUpdate();
                break;
            case MODE.TAP:
                ModeTapUpdate();
                break;
            case MODE.DRAG:
                ModeDragUpdate();
                break;
        }

        // CheckBoundary adds vec * speed again, so in NORMAL a ball covers 2 * speed per frame,
        // and it also moves during TAP and DRAG before being clamped.
        CheckBoundary();
    }

    private void ModeNormalUpdate()
    {
        // ベクトルを加算して移動する
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        rect.localPosition = new Vector2(rect.localPosition.x + vec.x * speed, rect.localPosition.y + vec.y * speed);

        // 左右 や上下　にあたったら
        if (rect.localPosition.x < -170)
        {
            // Hitting a wall snaps the ball to the edge and mirrors vec about the inward normal;
            // for example, vec (-0.5, 0.3) at the left wall becomes (0.5, 0.3).
            rect.localPosition = new Vector2(-170, rect.localPosition.y);
            Vector2 T = new Vector2(1, 0);
            Reflection(vec, T);
            gameObject.GetComponent<Animator>().SetTrigger("TapBall");
            gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);

        }
        if (rect.localPosition.x > 170)
        {
            rect.localPosition = new Vector2(170, rect.localPosition.y);
            Vector2 T = new Vector2(-1, 0);
            Reflection(vec, T);
            gameObject.GetComponent<Animator>().SetTrigger("TapBall");
            gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);

        }
        if (rect.localPosition.y > 180)
        {
            rect.localPosition = new Vector2(rect.localPosition.x, 180);
            Vector2 T = new Vector2(0, -1);
            Reflection(vec, T);
            gameObject.GetComponent<Animator>().SetTrigger("TapBall");
            gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);

        }
        if (rect.localPosition.y < -155)
        {
            rect.localPosition = new Vector2(rect.localPosition.x, -155);
            Vector2 T = new Vector2(0, 1);
            Reflection(vec, T);
            gameObject.GetComponent<Animator>().SetTrigger("TapBall");
            gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);

        }
        if (vec.x < 0)
        {
            rot = 0.2f;
        }
        else {
            rot = -0.2f;
        }
        gameObject.transform.Rotate(new Vector3(0, 0, rot));
    }

    private void ModeTapUpdate()
    {
        // Counts frames in TAP; reaching 10 without a release or leaving range turns the press
        // into a drag.
        frame++;
        // 10フレーム経ったらドラッグモードへ移行する
        if (frame >= 10)
        {
            frame = 0;
            mode = MODE.DRAG;
            gameObject.GetComponent<Animator>().SetTrigger("DragBall");
            gameObject.GetComponent<Animator>().Play("DragBall", 0, 0.0f);

        }
        else
        {
            // オブジェクトの位置取得
            var position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // ボタンより指が離れたら
            // 初期化処理してノーマルモードへ移行する
            float dis = Vector2.Distance(transform.position, position);

            // Leaving range counts as a tap as well as releasing; ball 4 then claims its present.
            if (Input.GetMouseButtonUp(0) || dis > range)
            {
                flag = false;
                mainNekoBallManager.tapNekoBall = null;
                mode = MODE.NORMAL;
                // 効果音再生
                AudioManager.instance.PlaySE(soundFile);
                gameObject.GetComponent<Animator>().SetTrigger("TapBall");
                gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);
                if (id == 4) {
                    AddPresent();
                }
            }
        }
    }

    private void ModeDragUpdate()
    {
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        // ボタンより指が離れたら
        // 移動処理をしてノーマルモードへ移行する
        if (Input.GetMouseButtonUp(0))
        {
            // Release ends the drag, and Throw turns the last movement into direction and speed
            // before the ball returns to NORMAL.
            flag = false;
            mainNekoBallManager.tapNekoBall = null;
            mode = MODE.NORMAL;
            Throw();
            gameObject.GetComponent<Animator>().SetTrigger("TapBall");
            gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);
            return;

        }
        // 指が移動した位置にオブジェクトを移動させる
        // 移動する前の位置
        pos = rect.localPosition;
        //  移動した後の位置
        var position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // オブジェクトの位置を移動
        rect.position = position;

    }
    /// <summary>
    /// speed falls by 0.01 per frame and is reset to speedMin once below it; from 5 with speedMin 1
    /// that takes about 400 frames.
    /// </summary>
    private void Deceleration()
    {
        // 減速処理
        if (speed < speedMin)
        {
            speed = speedMin;
        }
        else {
            speed -= 0.01f;

        }
    }

    /// <summary>
    /// Acts only on the press frame and only if no ball holds the press yet; when balls overlap,
    /// whichever ball's Update runs first that frame claims it.
    /// </summary>
    private void Touch()
    {
        // ボタンを押したら
        // 距離を図ってタップモードへ移行する
        if (Input.GetMouseButtonDown(0))
        {
            // 一度のタッチで一回しかモード移行を行わないようにする
            if (!flag)
            {
                if (mainNekoBallManager.tapNekoBall == null)
                {

                var position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // タップした地点との距離
                float dis = Vector2.Distance(transform.position, position);
                if (dis < range)
                {
                    
                    frame = 0;
                    flag = true;
                    mode = MODE.TAP;
                    mainNekoBallManager.tapNekoBall = this;
                }
            }
            }
        }

        // Every ball clears the flag and the shared tapNekoBall on release, so a hold never
        // outlives the button.
        if (Input.GetMouseButtonUp(0))
        {
            flag = false;
            mainNekoBallManager.tapNekoBall = null;
        }

    }

    /// <summary>
    /// Mirrors vec1 about the unit normal vec2 as v - 2(v·n)n. vec1 is a copy of the struct, so
    /// writing vec.x first does not alter the value used for vec.y.
    /// </summary>
    private void Reflection(Vector2 vec1, Vector2 vec2)
    {
        //反射
        float s = -2 * Vector2.Dot(vec1, vec2);
        vec.x = vec1.x + s * vec2.x;
        vec.y = vec1.y + s * vec2.y;


    }

    public void BoundBall(Vector2 vec)
    {
        gameObject.GetComponent<Animator>().SetTrigger("TapBall");
        gameObject.GetComponent<Animator>().Play("MainNekoBallTap", 0, 0.0f);
        // The mirror formula needs a unit normal, so the given vector is normalized first; for
        // example, (0, 2) becomes (0, 1).
        vec.Normalize();
        //反射
        float s = -2 * Vector2.Dot(this.vec, vec);
        this.vec.x = this.vec.x + s * vec.x;
        this.vec.y = this.vec.y + s * vec.y;
    }

    private void Throw()
    {
        AudioManager.instance.PlaySE(soundFile);
        RectTransform rect = gameObject.GetComponent<RectTransform>();

        Vector2 calVec;
        // 移動前と移動後のベクトルを取得してセットする
        calVec = new Vector2();
        calVec.x = rect.localPosition.x - pos.x;
        calVec.y = rect.localPosition.y - pos.y;
        // Direction is the change since pos, normalized; a release with no movement leaves vec at
        // zero, since Unity normalizes a near-zero vector to zero.
        vec = calVec;
        vec.Normalize();

        // 速さ計算ー
        float all = Vector2.Distance(rect.localPosition, pos);

        // Speed equals the distance moved, clamped to speedMin and speedMax: with 1 and 5, moving
        // 3 gives 3 and moving 12 gives 5.
        if (all < speedMin)
        {
            speed = speedMin;
        }
        else {

            speed = all;
            if (speed > speedMax)
            {
                speed = speedMax;
            }

        }

    }

    private void SelectPresent() {

        // プレゼントのデータ取得
        PresentData presentData = gameObject.GetComponent<PresentData>();

        // プレゼントするものの優先度
        var tmpDict = new Dictionary<PresentData.Kind, float>();
        // presentKind and presentProbability are parallel arrays, and a repeated kind makes
        // Dictionary.Add throw.
        for (int i = 0; i < mainNekoBallManager.presentKind.Length; i++)
        {
            tmpDict.Add(mainNekoBallManager.presentKind[i], mainNekoBallManager.presentProbability[i]);
        }

        // どのプレゼントを選択するか
        var present = ProbabilityCalclator.DetermineFromDict(tmpDict);

        switch (present)
        {
            // お魚だったら
            case PresentData.Kind.FISH:
                //種類をセット
                presentData.kind = PresentData.Kind.FISH;
                break;
            // ネコ缶の場合
            case PresentData.Kind.NEKOCAN:
                presentData.kind = PresentData.Kind.NEKOCAN;
                // A NEKOCAN present hides the ball when AdfurikunMovieManager reports that a movie
                // cannot play.
                if (!AdfurikunMovieManager.instance.OKToPlayMovie())
                {
                    gameObject.SetActive(false);
                }
                break;

            // すきパラの場合
            case PresentData.Kind.HEART:
                presentData.kind = PresentData.Kind.HEART;
                break;

            // アイテムの場合
            case PresentData.Kind.ITEM:
                presentData.kind = PresentData.Kind.ITEM;

                // アイテム番号抽選
                int itemNum = UnityEngine.Random.Range(0, 4);
                // itemNum is 0 to 3, because Random.Range with ints excludes the maximum.
                presentData.itemID = (ItemDataManager.KIND)itemNum;
                break;

        }
    }

    private void AddPresent()
    {
        if (!mainNekoBallManager.CheckPresentNekoFlag())
        {
            return;
        }
        // Marks the present as taken, so later SetUp calls hide ball 4.
        MainManager.instance.advertisement = true;
        PresentData presentData = gameObject.GetComponent<PresentData>();
        presentData.presentDate = DateTime.Now;
        // A NEKOCAN present opens the movie board instead of going into PresentStock.
        if (presentData.kind == PresentData.Kind.NEKOCAN)
        {
            FindObjectOfType<BoardMaker>().CreateBoard(mainNekoBallManager.movieBoard);
            gameObject.SetActive(false);
            return;
        }
        PresentStock.instance.AddPresent(presentData);
        GameObject popup = FindObjectOfType<BoardMaker>().CreateBoard(mainNekoBallManager.nekoPresentBoard);
        popup.GetComponent<NekoPresentBoard>().SetUp(presentData);
        gameObject.SetActive(false);
    }

    private void CheckBoundary()
    {
        // ベクトルを加算して移動する
        RectTransform rect = gameObject.GetComponent<RectTransform>();
        rect.localPosition = new Vector2(rect.localPosition.x + vec.x * speed, rect.localPosition.y + vec.y * speed);

        // 左右 や上下　にあたったら
        if (rect.localPosition.x < -170)
        {
            rect.localPosition = new Vector2(-170, rect.localPosition.y);
        }
        if (rect.localPosition.x > 170)
        {
            rect.localPosition = new Vector2(170, rect.localPosition.y);
        }
        // The top limit of 250 exceeds NORMAL's 180, so a dragged ball can sit higher; NORMAL
        // later pulls it to 180 and bounces it.
        if (rect.localPosition.y > 250)
        {
            rect.localPosition = new Vector2(rect.localPosition.x, 250);
        }
        if (rect.localPosition.y < -155)
        {
            rect.localPosition = new Vector2(rect.localPosition.x, -155);
        }

    }

}
