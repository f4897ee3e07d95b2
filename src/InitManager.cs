/*
 * Runs start-up as one coroutine. It checks the user ID, then downloads the asset bundles and
 * stops at an error screen if any of them failed. Next it creates each manager prefab from
 * Resources, registers it in ManagerList and sets the managers up in dependency order. Last it
 * loads the first scene, which is the tutorial unless the tutorial is finished.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 起動シーンにGameManagerと並べて置く. ユーザーIDを確かめ、アセットバンドルをダウンロードし、
/// マネージャをResourcesから生成してManagerListに登録、セットアップしてから最初のシーンを開く
/// </summary>
public class InitManager : MonoBehaviour
{
    // Resourcesから生成するマネージャ（プレハブ名 = 型名）
    [SerializeField]
    private string[] managerName = {
        "AudioManager", "SoundChangeManager", "NekoCategory", "NekoDataManager", "PlayerDataManager",
        "ItemDataManager", "MissionDataManager", "MissionOrderManager", "DailyMissionManager", "PresentStock",
        "StaminaManager", "EffectManager", "AdfurikunManager", "AdfurikunMovieManager",
    };

    IEnumerator Start()
    {
        GameManager.instance.CheckUserID();

        // アセットバンドルのダウンロード
        AssetBundleDownloader downloader = gameObject.AddComponent<AssetBundleDownloader>();
        // Waiting on the download coroutine means the managers are created only after every bundle
        // has been registered.
        yield return StartCoroutine(downloader.Download());
        if (downloader.isError)
        {
            // 続けられないのでエラー画面（アプリ終了のみ）
            Instantiate(Resources.Load<GameObject>("ErrorCanvas"));
            yield break;
        }

        for (int i = 0; i < managerName.Length; i++)
        {
            // Each name must match a prefab in Resources, and the same name is the key in
            // ManagerList.
            GameObject obj = Instantiate(Resources.Load<GameObject>(managerName[i]));
            ManagerList.instance.SetManagerList(managerName[i], obj);
        }

        // ねこを読んでからプレイヤー（リーダーは解放ねこの番号で読む）
        NekoCategory.instance.SetUp();
        NekoDataManager.instance.SetUp();
        PlayerDataManager.instance.Init();
        MissionDataManager.instance.SetUp();
        PlayerDataManager.instance.UpdateloginDate();
        if (PlayerDataManager.instance.isTodayLoginFirst) PlayerDataManager.instance.ZeroCountSNS();   // 新しい日はシェアのボーナスが戻る
        Debug.Log("起動完了 今日の初ログイン:" + PlayerDataManager.instance.isTodayLoginFirst);

        // Any tutorial state other than TUTORIAL_END opens the tutorial scene.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            GameManager.instance.LoadScene("Main", 0.5f);
        }
        else
        {
            GameManager.instance.LoadScene("Tutolial", 0.5f);
        }
    }
}
