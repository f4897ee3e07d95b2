using UnityEngine;
using System.Collections;

public class SNSRankng : MonoBehaviour
{
    public enum WriteStringMode {
        RANKING,
        PREV,
    }

    static SNSRankng _instance = null;

    [SerializeField]
    private string url = "http://ranking.example/game/php/test2.php";
    [SerializeField]
    private string textNowTopUrl = "http://ranking.example/game/php/Ranking.txt";
    [SerializeField]
    private string textPrevTopUrl = "http://ranking.example/game/php/PrevTop.txt";
    private string rankingString = "99999999999999";
    private string prevRankingString = "0";

    public static SNSRankng instance
    {
        get
        {
            return _instance;
        }
    }

    public string RankingString
    {
        get
        {
            return rankingString;
        }
    }

    public string PrevRankingString
    {
        get
        {
            return prevRankingString;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    //１位更新かどうか簡易的にチェック
    public void CheckIsTopScore ()
    {
        var urlCombined = string.Empty;
        urlCombined += textNowTopUrl;
        StartCoroutine(GetTopScore(urlCombined, WriteStringMode.RANKING));
    }

    //テキストファイルからのスコアの取得
    public IEnumerator GetTopScore(string textUrl, WriteStringMode writeMode)
    {
        Debug.Log(textUrl + "からダウンロードします");

        using (WWW www = new WWW(textUrl))
        {
            var endTime = Time.realtimeSinceStartup + 10.0f;
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("タイムアウトしました");
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100));
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            }
            else
            {
                Debug.Log(textUrl + "からのダウンロードに成功しました");

                Debug.Log("rankingString :" + rankingString);
                Debug.Log("prevRankingString :" + prevRankingString);

                if (writeMode == WriteStringMode.RANKING)
                {
                    rankingString = www.text;

                    //１位更新かどうか
                    if (IsTopScore(rankingString))
                    {
                        StartCoroutine(SetTopScore());
                    }
                }
                else if (writeMode == WriteStringMode.PREV)
                {
                    prevRankingString = www.text;
                }
            }
        }
    }

    //１行目のスコアを読み取る
    bool IsTopScore(string topScoreText)
    {
        int startPos = 0;
        string topScoreStr = "0";

        if (topScoreText.IndexOf("\r\n") != -1)
        {
            topScoreStr = topScoreText.Substring(startPos, topScoreText.IndexOf("\r\n"));
        }

        Debug.Log("topScore :" + topScoreStr);

        var topScore = long.Parse(topScoreStr);


        Debug.Log("nowScore :" + ScoreManager.instance.score);

        if (topScore < ScoreManager.instance.score)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //ランキング送信
    IEnumerator SetTopScore()
    {
        var wwwForm = new WWWForm();

        var score = ScoreManager.instance.score;
        var userID = GameManager.instance.userID;
        var platform = string.Empty;

        wwwForm.AddField("score", score.ToString());
        Debug.Log("スコア:" + score + "点を送信します");

        wwwForm.AddField("userID", userID.ToString());
        Debug.Log("userID:" + userID + "を送信します");

        //Android
        #if UNITY_ANDROID
        platform = "Android";
        wwwForm.AddField("platform", platform);
        Debug.Log("platform:" + platform + "を送信します");
        #endif

        //iOS
        #if UNITY_IOS
        platform = "iOS";
        wwwForm.AddField("platform", platform);
        Debug.Log("platform:" + platform + "を送信します");
        #endif

        using (WWW www = new WWW(url, wwwForm))
        {
            var endTime = Time.realtimeSinceStartup + 10.0f;
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup >= endTime)
                {
                    Debug.Log("タイムアウトしました");
                    yield break;
                }
                Debug.Log(Mathf.CeilToInt(www.progress * 100));
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            }
            else
            {
                Debug.Log(www.text);
            }
        }
    }
}
