/*
 * Owns the menu panel currently shown, one prefab per MODE instantiated from menuTable, and routes
 * the main buttons to that panel's MainButton. Awake builds the main menu and picks the
 * background; ChangeSelectMenu replaces the panel, wires its references, resets the background and
 * only then calls Init. Every PushButton handler does nothing during a fade. presentNeko and the
 * visibility of menuButton entries 3 to 5 follow whether the main menu is showing.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainButtonManager : MonoBehaviour {
	/// <summary>
	/// Values index menuTable directly, so the array order must match, with MAINMENU at 0 through
	/// FISHSHOPMENU at 9.
	/// </summary>
	public enum MODE {
		MAINMENU= 0,
		NEKOSELECTMENU,
		PUZZLESTARTMENU,
		PRESENTMENU,
		INFOMENU,
		MISSIONMENU,
		SYSTEMMENU,
		SYSTEMMENUHOWTOPLAY,
		NEKOKANSHOPMENU,
		FISHSHOPMENU,
	};
	private MODE menu;
	[SerializeField]
	private GameObject[] menuTable;
	[SerializeField]
	private GameObject selectMenu;
	[SerializeField]
	private GameObject mainManager;
	[SerializeField]
	private GameObject[] BGImageList;
	[SerializeField]
	private Image bg;
	[SerializeField]
	private GameObject[] menuButton;
	private Sprite bgSprite;
	[SerializeField]
	private Transform BoardMaker;
	[SerializeField]
	public int nowInfo;
    public bool presentNeko;
    
    // Use this for initialization
    void Awake () {
		// メニュー生成
		selectMenu = Instantiate (menuTable[(int)MODE.MAINMENU]);
        presentNeko = true;
		// Passing false keeps the prefab's local layout instead of its world position.
		selectMenu.transform.SetParent (gameObject.transform,false);
		selectMenu.GetComponent<MainButton>().mainManager = mainManager;
		selectMenu.GetComponent<MainButton>().menuButtonManager = gameObject;

        // bgSprite must be chosen before SetBGMain reads it; if no entry matches, it stays null.
        SelectBGImage();
		SetBGMain();
    }
	void Update()
	{
		// Only the currently instantiated panel's MainButton is driven each frame.
		selectMenu.GetComponent<MainButton>().ModeUpdate ();
	}

// ChangeSelectMenu 画面切り換え
	public void ChangeSelectMenu(MODE nextMenu)
	{
		if (AdfurikunManager.instance.IsBanner()) {
			Debug.Log("バナーを閉じます");
	        AdfurikunManager.instance.HideBannerAd(0);
		}
        if (nextMenu == MODE.SYSTEMMENU) {
	        Debug.Log("バナー開けます");
			AdfurikunManager.instance.ShowBannerAd(0);
		}
		if (selectMenu != null) {
			// Unity destroys at the end of the frame, so the old panel still exists briefly beside
			// the new one.
			Destroy (selectMenu);
		}

		menu = nextMenu;
		selectMenu = Instantiate (menuTable[(int)menu]);
		selectMenu.transform.SetParent (gameObject.transform,false);
		selectMenu.GetComponent<MainButton>().mainManager = mainManager;
		selectMenu.GetComponent<MainButton>().menuButtonManager = gameObject;
		SetBGMain ();
		// Init runs after mainManager and menuButtonManager are set so it can use them; the first
		// panel built in Awake gets no Init call.
		selectMenu.GetComponent<MainButton>().Init();

		// Buttons 3, 4 and 5 are shown only on the main menu; presentNeko mirrors that state and
		// is read through CheckPresentNekoFlag.
		if (nextMenu == MODE.MAINMENU) {
			menuButton[3].SetActive(true);
			menuButton[4].SetActive(true);
			menuButton[5].SetActive(true);
            presentNeko = true;
        } else {
            presentNeko = false;
            menuButton[3].SetActive(false);
			menuButton[4].SetActive(false);
			menuButton[5].SetActive(false);
        }
    }

	// PushButton1 メインボタン1が押されたら
	public void PushButton1()
	{
        if(FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton1 ();
	}

	// PushButton2 メインボタン2が押されたら
	public void PushButton2()
	{
        if (FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton2 ();
	}

	// PushButton3 メインボタン3が押されたら
	public void PushButton3()
	{
        if (FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton3 ();
	}

	// PushButton4 メインボタン4が押されたら
	public void PushButton4()
	{
        if (FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton4 ();
	}

	// PushButton5 メインボタン5が押されたら
	public void PushButton5()
	{
        if (FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton5 ();
		// Storing nowInfo as InfoIndex makes CheckNewInfo hide its icon.
		PlayerPrefs.SetInt("InfoIndex",nowInfo);
		PlayerPrefs.Save();
	}

	// PushButton6 メインボタン6が押されたら
	public void PushButton6()
	{
        if (FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton6 ();
	}

	// PushButton7 メインボタン7が押されたら
	public void PushButton7()
	{
        if (FadeManager.instance.isFading)
        {
            return;
        }

        selectMenu.GetComponent<MainButton>().PushButton7 ();
	}
    
	public void PushFishShopButton()
	{
        ChangeSelectMenu(MODE.FISHSHOPMENU);
    }

	public void PushNekokanShopButton()
	{
        ChangeSelectMenu(MODE.NEKOKANSHOPMENU);
    }

	public void PushHeartShopButton()
	{
    }

	public void MainMenuPushSystemButton()
	{
        ChangeSelectMenu(MODE.SYSTEMMENU);
    }
	public void SystemMenuPushBackButton()
	{
		ChangeSelectMenu(MODE.MAINMENU);
	}

	public void SetUpMainButton(int id,Sprite image,bool active,bool button)
	{
		// Interactability, animator trigger and the sprite of the child named "Image" are set only
		// for active buttons; an inactive button is just hidden.
		if (active) {
			var imageObject = menuButton[id].transform.Find("Image").gameObject;
			menuButton[id].GetComponent<Button>().interactable = button;
			if(button) {
				menuButton[id].GetComponent<Animator>().SetTrigger("Normal");
			} else {
				menuButton[id].GetComponent<Animator>().SetTrigger("Disabled");
			}
			imageObject.GetComponent<Image>().sprite = image;
		}
		menuButton[id].SetActive(active);
	}
	public void SetBG(Sprite image)
	{
		bg.sprite = image;
	}
	public void SetBGMain()
	{
		bg.sprite = bgSprite;
	}

	public bool CheckPresentNekoFlag()
    {
		return presentNeko;
	}

	private void SelectBGImage()
	{
		// The first entry whose MainBGImage reports in season wins, so list order sets priority.
		for(int i = 0; i < BGImageList.Length; i++) {

			MainBGImage bgImageObject = BGImageList[i].GetComponent<MainBGImage>();
			if (bgImageObject.CheckInEventSeason()) {
				bgSprite = bgImageObject.GetImage();
				break;
            }
        }
	}
}
