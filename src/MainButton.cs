using UnityEngine;

/// <summary>
/// The part of a menu screen that the shared main buttons are routed to by MainButtonManager.
/// Each screen's settings say, per shared button, what it does and how it looks.
/// </summary>
public class MainButton : MonoBehaviour
{
    public enum ACTION
    {
        NONE,       // 押せない
        MENU,       // menu の画面へ
        GATYA,      // ガチャへ
        GAMESTART,  // パズル開始
        LEADER,     // 次の使えるネコをリーダーに
        BACK,       // list の前のページ
        NEXT,       // list の次のページ
    };

    public GameObject mainManager;
    public GameObject menuButtonManager;

    // Index i is shared button i + 1 (PushButton1 is 0); a button without an image is hidden.
    [SerializeField]
    private ACTION[] action = new ACTION[7];
    [SerializeField]
    private MainButtonManager.MODE[] menu = new MainButtonManager.MODE[7];
    [SerializeField]
    private Sprite[] image = new Sprite[7];
    // The screen's page list, if it has one.
    [SerializeField]
    private ListIconMaker list;

    // The screens need no per-frame work.
    public void ModeUpdate()
    {
    }

    public void Init()
    {
        MainButtonManager manager = menuButtonManager.GetComponent<MainButtonManager>();
        for (int i = 0; i < action.Length; i++)
        {
            manager.SetUpMainButton(i, image[i], image[i] != null, action[i] != ACTION.NONE);
        }
        if (list != null)
        {
            list.Initialize();
        }
    }

    private void Push(int id)
    {
        MainManager main = mainManager.GetComponent<MainManager>();
        switch (action[id])
        {
            case ACTION.MENU:
                menuButtonManager.GetComponent<MainButtonManager>().ChangeSelectMenu(menu[id]);
                break;
            case ACTION.GATYA:
                main.PushuGatyaButton();
                break;
            case ACTION.GAMESTART:
                GameManager.instance.LoadScene("GameMain", 0.3f);
                break;
            case ACTION.LEADER:
                var nekos = NekoDataManager.instance.GetCanUseNekoData();
                int next = (nekos.IndexOf(PlayerDataManager.instance.leader) + 1) % nekos.Count;
                main.SetLeaderNeko(nekos[next]);
                break;
            case ACTION.BACK:
                list.CheckCanScrollBack();
                break;
            case ACTION.NEXT:
                list.CheckCanScrollNext();
                break;
        }
    }

    public void PushButton1()
    {
        Push(0);
    }

    public void PushButton2()
    {
        Push(1);
    }

    public void PushButton3()
    {
        Push(2);
    }

    public void PushButton4()
    {
        Push(3);
    }

    public void PushButton5()
    {
        Push(4);
    }

    public void PushButton6()
    {
        Push(5);
    }

    public void PushButton7()
    {
        Push(6);
    }
}
