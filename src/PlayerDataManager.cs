/*
 * Holds the player's progress in one persistent singleton: records, fish, gacha tickets, the
 * leader cat, the login streak and a daily tweet flag, while cans are held by
 * PurchasableCurrencyManager. Init loads the values through SaveData and needs NekoDataManager and
 * SaveData already running. Most changing methods write their key at once with SaveData.Save(key,
 * value); Save instead stages every field with Set and commits them together, and it runs on quit
 * and on every pause change.
 */
using UnityEngine;
using System;

public class PlayerDataManager : MonoBehaviour
{
    private static PlayerDataManager _instance = null;
    public static PlayerDataManager instance
    {
        get
        {
            return _instance;
        }
    }

    public const string IS_TWEET_IN_A_DAY = "TWEET_IN_A_DAY";
    public const string COUNT_CONTINUE_LOGIN = "CONTINUE_LOGIN";

    bool _isTodayLoginFirst;
    int _highScore;                  // ハイスコア
    NekoData.NekoID _highScoreNeko;  // ハイスコアをとった猫
    int _vestConnect;                // 最高連鎖
    int _vestCombo;                  // 最高コンボ
    int _vestFish;                   // 最高獲得魚
    int _playCount;                  // プレイ回数
    int _fishNum;                    // 魚の数
    int _gatyaTicketNum;             // ガチャチケット数
    NekoData.NekoID _leader;         // 現在の推し猫
    int _countContinueLogin;             // 連続ログイン日数
    int _isTweet;                 // 本日ツイートしたか

    /// <summary>
    /// One flag per cat ID, sized by NekoID.ID_ALL; kept in memory only, neither loaded nor saved
    /// here.
    /// </summary>
    bool[] useOn = new bool[(int)NekoData.NekoID.ID_ALL];
    float appDeltaTime;

    public bool isTodayLoginFirst
    {
        get { return _isTodayLoginFirst; }
        set { _isTodayLoginFirst = value; }
    }


    public int highScore
    {
        get { return _highScore; }
        set { _highScore = value; }
    }
    public NekoData.NekoID highScoreNeko
    {
        get { return _highScoreNeko; }
        set { _highScoreNeko = value; }
    }
    public int vestConnect
    {
        get { return _vestConnect; }
        set { _vestConnect = value; }
    }
    public int vestCombo
    {
        get { return _vestCombo; }
        set { _vestCombo = value; }
    }
    public int vestFish
    {
        get { return _vestFish; }
        set { _vestFish = value; }
    }
    public int playCount
    {
        get { return _playCount; }
        set { _playCount = value; }
    }
    public int fishNum
    {
        get { return _fishNum; }
    }
    public int gatyaTicketNum
    {
        get { return _gatyaTicketNum; }
    }
    public NekoData.NekoID leader
    {
        get { return _leader; }
        set { _leader = value; }
    }
    public int countContinueLogin
    {
        get { return _countContinueLogin; }
    }
    public int isTweet
    {
        get { return _isTweet; }
        set { _isTweet = value; }
    }
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Needs at least one released cat, since nekotable[0] is read even when a leader is stored.
    /// The login streak is not loaded here; SetTodayLoginDate reads it.
    /// </summary>
    public void Init()
    {
        //最新の猫を取得
        NekoData.NekoID[] nekotable = NekoDataManager.instance.GetReleaseNeko();

        // The leader is stored as its NekoID; with none stored it is the first released cat.
        _leader = (NekoData.NekoID)SaveData.instance.LoadInt("SelectLeaderNeko", (int)nekotable[0]);
        _highScore = SaveData.instance.LoadInt("HighScoreKey", 0);
        _highScoreNeko = (NekoData.NekoID)SaveData.instance.LoadInt("HighScoreNekoKey", 0);
        _vestConnect = SaveData.instance.LoadInt("VestConnectKey", 0);
        _vestCombo = SaveData.instance.LoadInt("VestComboKey", 0);
        _vestFish = SaveData.instance.LoadInt("VestFishKey", 0);
        _playCount = SaveData.instance.LoadInt("PlayCountKey", 0);
        _isTweet = SaveData.instance.LoadInt(IS_TWEET_IN_A_DAY, 0);
        _fishNum = SaveData.instance.LoadInt("FishNumKey", 0);
        _gatyaTicketNum = SaveData.instance.LoadInt("GachaTicketNumKey", 0);
    }

    public void SetHighScore(int score)
    {
        highScore = score;
        string key = "HighScoreKey";
        SaveData.instance.Save(key, highScore);
    }

    public bool GetNekoUseOn(int id)
    {
        return useOn[id];
    }
    public void EnableNekoUseOn(int id)
    {
        useOn[id] = true;
    }

    /// <summary>
    /// GetFish and LostFish change only the in-memory count, with no bounds check; SaveFish or Save
    /// persists it.
    /// </summary>
    public void GetFish(int num)
    {
        _fishNum += num;
    }
    public void LostFish(int num)
    {
        _fishNum -= num;
    }
    public void SaveFish()
    {
        SaveData.instance.Save("FishNumKey", _fishNum);
    }
    /// <summary>
    /// Takes a signed amount, so a negative value spends cans, as ChangeNekoKanToFish does.
    /// </summary>
    public void GetNekocan(int num)
    {
        PurchasableCurrencyManager.instance.AddCurrency(num);
    }



    /// <summary>
    /// Only a strictly higher score counts: with a high score of 500, 500 returns false and 501
    /// saves both score and cat.
    /// </summary>
    public bool UpdateHighScore(int score, NekoData.NekoID neko)
    {
        // 上回らなければ更新しない
        if (score <= _highScore)
        {
            return false;
        }

        // ハイスコア更新
        _highScore = score;
        SaveData.instance.Save("HighScoreKey", _highScore);

        // 猫更新
        _highScoreNeko = neko;
        SaveData.instance.Save("HighScoreNekoKey", (int)_highScoreNeko);

        return true;
    }

    /// <summary>
    /// The best-record updates below follow the same rule: ties are ignored and only a strictly
    /// larger value is stored and saved at once.
    /// </summary>
    public bool UpdateVestConnect(int connect)
    {
        // もっと連鎖できなければ更新しない
        if (connect <= _vestConnect)
        {
            return false;
        }

        // 最高連鎖更新
        _vestConnect = connect;
        SaveData.instance.Save("VestConnectKey", _vestConnect);

        return true;
    }

    public bool UpdateVestCombo(int combo)
    {
        if (combo <= _vestCombo)
        {
            return false;
        }

        // 最高コンボ更新
        _vestCombo = combo;
        SaveData.instance.Save("VestComboKey", _vestCombo);

        return true;
    }

    public bool UpdateVestFish(int fish)
    {
        if (fish <= _vestFish)
        {
            return false;
        }

        // 最高獲得魚更新
        _vestFish = fish;
        SaveData.instance.Save("VestFishKey", _vestFish);

        return true;
    }

    public void PlayCountUp()
    {
        // プレイ回数アップ
        _playCount++;
        SaveData.instance.Save("PlayCountKey", _playCount);
    }

    /// <summary>
    /// Checks the can balance first, then spends and adds fish; e.g. holding 5 cans, (3, 300)
    /// leaves 2 cans and 300 more fish, while (6, 300) changes nothing.
    /// </summary>
    public bool ChangeNekoKanToFish(int nekocan, int fish)
    {
        // ネコカンが足りなければ交換不可
        if (!PurchasableCurrencyManager.instance.IsNekocanEnough(nekocan))
        {
            return false;
        }

        // ネコカンを渡して魚をもらう
        GetNekocan(-nekocan);
        _fishNum = _fishNum + fish;
        SaveFish();

        return true;
    }

    /// <summary>
    /// The fish balance may equal the cost exactly; the new can balance is kept by
    /// PurchasableCurrencyManager, and only the fish count is saved here.
    /// </summary>
    public bool ChangeFishToNekoKan(int fish, int nekocan)
    {
        // 魚が足りなければ交換不可
        if (_fishNum < fish)
        {
            return false;
        }

        // 魚を渡してネコカンをもらう
        _fishNum -= fish;
        GetNekocan(nekocan);
        SaveFish();

        return true;
    }

    public void AddGatyaTicket(int val)
    {
        _gatyaTicketNum = _gatyaTicketNum + val;
        SaveData.instance.Save("GachaTicketNumKey", _gatyaTicketNum);
    }
    public int GetNekoCanNum()
    {
        return PurchasableCurrencyManager.instance.currencyCount;
    }



    public void SetIsTweet(int isTweet)
    {
        //  本日ツイートしたかのフラグをセット
    
        _isTweet = isTweet;
        //保存。
        SaveData.instance.Save(IS_TWEET_IN_A_DAY, _isTweet);
    }

    public void SetCountContinueLogin(int loginCount)
    {
        _countContinueLogin = loginCount;
        SaveData.instance.Save(COUNT_CONTINUE_LOGIN, countContinueLogin);
    }

    /// <summary>
    /// Sets isTodayLoginFirst to true only on the first launch of a new calendar day.
    /// </summary>
    public void UpdateloginDate()
    {
        isTodayLoginFirst = SetTodayLoginDate();
    }
    /// <summary>
    /// Compares today's midnight with the stored LOGINDAY string: a gap of 0 days, or a negative
    /// one if the clock went back, returns false; 1 day returns true with the streak kept as
    /// loaded; 2 or more resets the streak to 0 and also returns true. If the stored text fails to
    /// parse, loginDay stays at DateTime.MinValue, which counts as a long gap. The streak is never
    /// incremented here.
    /// </summary>
    private bool SetTodayLoginDate()
    {
        _countContinueLogin = SaveData.instance.LoadInt(COUNT_CONTINUE_LOGIN, 0);
        //  LOGIN_DAYと書かれたデータを取ってくる。
        //  無かったときは1/1/2015を代入する。
        string loginDayText = PlayerPrefs.GetString("LOGINDAY", "1/1/2015 00:00:00 AM");
 
 
        System.DateTime loginDay;
        System.DateTime.TryParse(loginDayText, out loginDay);
 
        //  今日の日付を取ってくる
        System.DateTime today = System.DateTime.Today;
 
        //  経過時間を取ってきて日数を算出
        System.TimeSpan 経過時間 = today - loginDay;
        double 経過日数 = 経過時間.TotalDays;
        //  今日をログイン日として残す（次の起動はこれと比べる）
        PlayerPrefs.SetString("LOGINDAY", today.ToString());

        if (経過日数 <= 0 )
        {
            //同日
            return false;
        }
        else if (経過日数 >= 2)
        {
            SetCountContinueLogin(0);
        }
        else
        {
            return true;
        }
        return true;
    }

    /// <summary>
    /// Stages every field except the login streak, which SetCountContinueLogin saves itself, and
    /// the useOn flags, then commits them with one Save call.
    /// </summary>
    public void Save()
    {
        // レジストリにセーブ
        SaveData.instance.Set("SelectLeaderNeko", (int)_leader);
        SaveData.instance.Set("HighScoreKey", _highScore);
        SaveData.instance.Set("HighScoreNekoKey", (int)_highScoreNeko);
        SaveData.instance.Set("VestConnectKey", _vestConnect);
        SaveData.instance.Set("VestComboKey", _vestCombo);
        SaveData.instance.Set("VestFishKey", _vestFish);
        SaveData.instance.Set("PlayCountKey", _playCount);
        SaveData.instance.Set("FishNumKey", _fishNum);
        SaveData.instance.Set("GachaTicketNumKey", _gatyaTicketNum);
        SaveData.instance.Set(IS_TWEET_IN_A_DAY, _isTweet);
        
        //  登録
        SaveData.instance.Save();
    }

    /// <summary>
    /// Clears the daily tweet flag and saves it at once.
    /// </summary>
    public void ZeroCountSNS()
    {
        _isTweet = 0;
        //保存。
        SaveData.instance.Save(IS_TWEET_IN_A_DAY, _isTweet);
    }

    //アプリ終了時に自動保存
    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// pauseStatus is ignored, so this saves both when the app is paused and when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }
}
