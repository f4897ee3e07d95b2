using UnityEngine;
using System.Collections;
using System.IO;

public class SNS : MonoBehaviour
{
    public enum SNS_TYPE
    {
        SNS_TWITTER = 0,    //ツイッターでシェアする
        SNS_FACEBOOK,       //フェイスブックでシェアする
        SNS_NONE
    }

    private bool isSharing;     //同時に二回ボタンを押せないようにする

    [SerializeField]
    private string urlForiOS = string.Empty;
    [SerializeField]
    private string urlForAndroid = string.Empty;
    [SerializeField]
    private string text = string.Empty;
    [SerializeField]
    private SNS_TYPE type = SNS_TYPE.SNS_NONE;
    [SerializeField]
    private int addStaminaCount = 5;            //力増量系のボーナスを入れる変数。

    private const string lastSaveFileName = "nyankoneImage";

    private static string fileName = string.Empty;

    private string imagePath
    {
        get
        {
            return Application.persistentDataPath + "/";
        }
    }

    public void Share()
    {
        if (isSharing)
        {
            return;
        }

        AdfurikunManager.instance.HideBannerAd(0);
        AdfurikunManager.instance.canShowBanner = false;
        StartCoroutine(ShareWithScreenShot());

        ResultManager resultManager = FindObjectOfType<ResultManager>();
        resultManager.CheckGetSNSBonus();
    }

    IEnumerator ShareWithScreenShot()
    {
        isSharing = true;

        fileName = PlayerPrefs.GetString(lastSaveFileName, fileName);

        //同じファイル名のスクリーンショットが残っていると、保存された形跡が検知できないので消す
        if (File.Exists(imagePath + fileName))
        {
            File.Delete(imagePath + fileName);
            do
            {
                yield return new WaitForEndOfFrame();
            }
            while (File.Exists(imagePath + fileName));
        }

        yield return null;

        Debug.Log("スクリーンショットを撮影します");

        RectTransform PanelRect = this.transform.parent.parent.GetComponent<RectTransform>();

        //Resultをスクショに干渉しない位置まで持っていく
        PanelRect.position = new Vector2(0,720);

        //演出が終わるのを待ってから
        yield return new WaitForEndOfFrame();

        //ファイル名を決める
        fileName = CreateFileName();
        Application.CaptureScreenshot(fileName);

        yield return null;

        float time = 0f;
        while (!File.Exists(imagePath + fileName))
        {
            yield return null;
            Debug.Log("まだファイルがありません");
            time += Time.deltaTime;
            if (time >= 5f)
            {
                Debug.LogError("スクリーンショットの撮影に失敗しました");
                isSharing = false;
                yield break;
            }
        }
        Debug.Log("スクリーンショットの撮影が完了しました");

        PlayerPrefs.SetString(lastSaveFileName, fileName);
        yield return null;

        string url = string.Empty;

        #if UNITY_IPHONE
        url = urlForiOS;
        #endif

        #if UNITY_ANDROID
        url = urlForAndroid;
        #endif

        NekoData.NekoID neko = PlayerDataManager.instance.leader;

        NekoData nekoData = NekoDataManager.instance.GetNekoData(neko);

        //結果のスコアをとってくる
        int score = FindObjectOfType<ResultManager>().GetScore();

        //結果の文を作る
        string intro = text;
        text = text + "結果!\r\n";
        text = text + "使用にゃんこ:" + nekoData.nekoName + "\r\n" + "スキル:" + nekoData.skillMemo + "\r\n" + "スキルレベル" + nekoData.skill.level + "。\r\n" + "\r\n" + "スコア:" + score + "\r\n" + "\r\n" + "#にゃんこねランキング" + "\r\n" + "#" + nekoData.nekoName;

        switch (type)
        {
            case SNS_TYPE.SNS_TWITTER:
                SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, text, url, imagePath + fileName);
                break;
            case SNS_TYPE.SNS_FACEBOOK:
                SocialConnector.PostMessage(SocialConnector.ServiceType.Facebook, text, url, imagePath + fileName);
                break;
        }
        isSharing = false;

        //初期化
        text = intro;

        //ツイート済のフラグがない時しか力の数増やしてくんないよ
        if(PlayerDataManager.instance.isTweet == 0)
        {
            StaminaManager.instance.AddStamina(addStaminaCount);
            PlayerDataManager.instance.SetIsTweet(1);
        }

        BoardMaker maker = FindObjectOfType<BoardMaker>();
        maker.DestroyAllBoard();
    }

    //ファイル名を作る
    string CreateFileName()
    {
        return "nyankone" + System.DateTime.Now.ToString("yyyyMMddhhmm") + ".png";
    }
}
