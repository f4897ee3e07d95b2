/*
 * Bootstraps the app from one persistent manager: its Awake creates the asset-bundle, fade, save,
 * currency and manager-list objects, sets the frame rate and turns off logging unless isOutPutLog
 * is set. It then routes scene changes through FadeManager, tracks the tutorial state, and keeps
 * that state's finished flag in PlayerPrefs under TutorialState as 1 when finished and -1
 * otherwise. Update autosaves once a minute while the Main scene is loaded, calling each manager
 * singleton that exists, and pausing or quitting writes the tutorial flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    private static GameManager _instance = null;
    public static GameManager instance {
        get {
            return _instance;
        }
    }

    private AssetBundleManager assetBundleManager;//AssetBundle管理

    [SerializeField]
    private string _urlToServer = string.Empty;
    public string urlToServer {
        get { return _urlToServer; }
    }

    [SerializeField]
    private AssetBundleDownloader.DownloadType _downloadType;
    public AssetBundleDownloader.DownloadType downloadType {
        get { return _downloadType; }
    }

    private UserIDManager userIdManager;//ユーザー固有のID管理
    private ApplicationData applicationData;//プレイデータ

    /// <summary>
    /// Inspector-set version strings, exposed with setters so other code can replace them at run
    /// time.
    /// </summary>
    [SerializeField]
    private string applicationVersion = "0.0.0";
    [SerializeField]
    private string beforeApplicationVersion = "0.0.0";
    private const string versionKey = "NowVersion";
    public string ApplicationVersion {
        get { return applicationVersion; }
        set { applicationVersion = value; }
    }
    public string BeforeApplicationVersion {
        get { return beforeApplicationVersion; }
        set { beforeApplicationVersion = value; }
    }

    [SerializeField]
    private bool _isDebugMode;
    public bool isDebugMode {
        get { return _isDebugMode; }
    }
    [SerializeField]
    private int targetFrameRate = 60;//内部処理のFPSの固定

    /// <summary>
    /// Seconds since the last autosave; reset only when a save actually runs.
    /// </summary>
    private float deltaTime = 0.0f;
    private bool autoSaveFlag;

    /// <summary>
    /// Values count up from CAUTION = 0, so MAIN is 6 and RESULT is 7.
    /// </summary>
    public enum SCENE
    {
        CAUTION = 0,
        INIT,
        START,
        TUTOLIAL,
        GAMEMAIN,
        GATYA,
        MAIN,
        RESULT
    }

    private string nextSceneName = string.Empty;
    private string sceneName = string.Empty;

    /// <summary>
    /// Start-up dates come from the ApplicationData created in InitApp.
    /// </summary>
    public System.DateTime firstStartUpDate {
        get { return applicationData.firstStartUpDate; }
    }
    public System.DateTime latestStartUpDate {
        get { return applicationData.latestStartUpDate; }
    }

    /// <summary>
    /// The first instance survives scene loads and initialises the app once; any later copy, e.g.
    /// from reloading the starting scene, destroys itself.
    /// </summary>
    void Awake() {
        if (_instance == null) {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            InitApp();
        }
        else {
            Destroy(gameObject);
        }
    }

    void Start() {
        CheckTutorialEnd();
    }

    void InitApp() {
        Application.targetFrameRate = targetFrameRate;


        // Each manager is added as a component on a new root GameObject, and a component's Awake
        // runs as it is added, so FadeManager.instance, for example, is set before InitApp
        // returns.
        GameObject ABManagerObj = new GameObject("AssetBundleManager", typeof(AssetBundleManager));//AssetBundle管理
        assetBundleManager = ABManagerObj.GetComponent<AssetBundleManager>();

        GameObject FadeObj = new GameObject("FadeManager", typeof(FadeManager));

        GameObject Savedata = new GameObject("SaveData", new System.Type[] { typeof(Rijndael), typeof(SaveData) });
        userIdManager = new UserIDManager();//ユーザー固有のID管理
        applicationData = new ApplicationData();

        GameObject PurchaseCurrencyManagerObj = new GameObject("PurchaseCurrencyManager",
                                                typeof(PurchasableCurrencyManager));

        GameObject ManagerListObj = new GameObject("ManagerList", typeof(ManagerList));


        // The state read here is overwritten with OPENING on the next line; Start calls
        // CheckTutorialEnd again, so the stored flag takes effect there.
        CheckTutorialEnd();
        _tutorialState = TUTORIAL_STATE.OPENING;



        // Logging is off by default because isOutPutLog is false unless set in the Inspector.
        if (!isOutPutLog)
        {
            //出力を禁止する
            Debug.logger.logEnabled = false;
        }

    }


    /// <summary>
    /// Ignores empty names and requests during a fade; otherwise the name is kept in nextSceneName
    /// until the screen is fully black and LoadNextScene runs as the fade callback.
    /// </summary>
    public void LoadScene(string name,float fadeTime) {
        if (string.IsNullOrEmpty(name)) {
            return;
        }
        if (FadeManager.instance.isFading) {
            return;
        }

        nextSceneName = name;
        FadeManager.instance.StartFade(fadeTime, LoadNextScene);
    }

    void LoadNextScene() {
        SceneManager.LoadScene(nextSceneName);
    }



    public bool GetDebugFlag() {
        return isDebugMode;
    }



    public void CheckTutorialEnd()
    {
        // Any stored value other than 1, including a missing key read as -1, restarts the tutorial
        // at OPENING.
        if (PlayerPrefs.GetInt(TUTORIAL_KEY, -1) == 1)
        {
            _tutorialState = TUTORIAL_STATE.TUTORIAL_END;
        }
        else
        {
            _tutorialState = TUTORIAL_STATE.OPENING;
        }

    }

    public enum TUTORIAL_STATE
    {

        OPENING,                  //ネコとの初プレイ前
        TUTORIAL_GATYA,           //チュートリアルガチャ
        TUTORIAL_PUZZLE01,        //チュートリアルパズル
        TUTORIAL_PUZZLE02,       
        TUTORIAL_PUZZLE03,       
        TUTORIAL_PUZZLE04,
        TUTORIAL_HOME,            //チュートリアル終了直後
        TUTORIAL_END,       
        NONE,                     //何かのクールダウン
    }

    public const string TUTORIAL_KEY="TutorialState";
    private TUTORIAL_STATE _tutorialState;


    public void SetTutorialState(TUTORIAL_STATE state)
    {
        _tutorialState = state;
    }
    public TUTORIAL_STATE GetTutorialState()
    {
        return tutorialState;
    }
    public TUTORIAL_STATE tutorialState
    {
        get { return _tutorialState; }
        set { _tutorialState = value; }
    }

    [SerializeField]
    private bool isOutPutLog=false;

    //UserIDGenerator
    public uint userID 
    {
        get { return userIdManager.userID; }
    }
    
    /// <summary>
    /// 複数のUserIDを同時に取得できない.
    /// </summary>
    public void CreateID(UserIDManager.IDNumber num)
    {
        userIdManager.CreateID(num);
    }

    /// <summary>
    /// Runs only when the app goes into the background, not when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            DeleteAllData();
        }
    }

    void OnApplicationQuit()
    {
        DeleteAllData();
    }


    /// <summary>
    /// Writes only the tutorial flag, 1 when finished and otherwise -1, then flushes PlayerPrefs so
    /// an unfinished tutorial starts over at the next launch.
    /// </summary>
    void DeleteAllData() {
        //チュートリアル終了フラグを残す
        if (instance.tutorialState != TUTORIAL_STATE.TUTORIAL_END)
        {
            PlayerPrefs.SetInt(TUTORIAL_KEY, -1);
            Debug.Log("全てのセーブデータを消去しました");
        }
        else {
            PlayerPrefs.SetInt(TUTORIAL_KEY, 1);
        }
        PlayerPrefs.Save();
    }


    public void DestroyUserID()
    {
        userIdManager.DestroyUserID();
    }

    /// <summary>
    /// The timer keeps running outside Main, so once a minute has passed the save happens on the
    /// first frame back in Main, and the timer restarts from zero only then.
    /// </summary>
    void Update() {
        deltaTime += Time.deltaTime;

        if (deltaTime > 60.0f)
        {
            autoSaveFlag = true;
        }

        sceneName = Application.loadedLevelName;
        if (autoSaveFlag && sceneName=="Main")//ゲームシーン以外でセーブ
        {

            autoSaveFlag = false;
            deltaTime = 0.0f;
            Save();
        }


    }
    
    /// <summary>
    /// IDが正常か確認する
    /// </summary>
    public void CheckUserID()
    {
        userIdManager.CheckUserID();
    }

    /// <summary>
    /// セーブ処理.それぞれのセーブ処理を呼び出しているだけ
    /// </summary>
    void Save()
    {
        // The tutorial flag uses the same 1 / -1 encoding as DeleteAllData and CheckTutorialEnd.
        if (_tutorialState == TUTORIAL_STATE.TUTORIAL_END)
        {
            PlayerPrefs.SetInt(TUTORIAL_KEY, 1);
        }
        else {
            PlayerPrefs.SetInt(TUTORIAL_KEY, -1);
        }

        userIdManager.Save();

        // Managers that exist only in some scenes are skipped while their singleton is null.
        if (PlayerDataManager.instance != null)
        {
            PlayerDataManager.instance.Save();
        }

        if (DailyMissionManager.instance != null)
        {
            DailyMissionManager.instance.SaveMission();
        }

        if (MissionDataManager.instance != null)
        {
            MissionDataManager.instance.Save();
        }

        if (ItemDataManager.instance != null)
        {
            ItemDataManager.instance.Save();
        }

        if (GatyaManager.instance != null)
        {
            GatyaManager.instance.Save();
        }

        if (NekoDataManager.instance != null)
        {
            NekoDataManager.instance.Save();
        }
        if(PurchasableCurrencyManager.instance!=null)
        {
            PurchasableCurrencyManager.instance.Save();
        }
        if (PresentStock.instance != null)
        {
            PresentStock.instance.SavePresent();
        }
        // Flushes all the PlayerPrefs writes above to disk in one go.
        PlayerPrefs.Save();
    }

}
