/*
 * Drives the result screen. Awake computes the score, fish, combo and cat experience once, applies
 * any used item bonuses, saves the fish and records bests. Update then runs a mode-based state
 * machine that counts each figure up by one per frame, and a tap completes the current count at
 * once. Only NextStep advances the mode: score, item bonus, combo, fish, cat experience and a
 * timed pause come first. After that come the mission board when an order is active, then the
 * high-score board on a new high score, and finally WAIT, where one more NextStep loads the Main
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ResultManager : MonoBehaviour
{
    //スコアの更新の段階
    private enum Mode
    {
        SCORE = 0,//スコア
        ITEMBONUS,//アイテムボーナス
        COMBO,    //コンボ
        FISH,     //獲得魚数
        NEKO,     //獲得猫経験値
        NEKOWAIT, //猫表示
        MISSION,  //ミッション達成
        VESTSCORE,
        WAIT,     //経過待ち
    }
    private Mode mode;   //スコアの更新の段階
    private int resultScore;    //表示するスコア
    private int currentResultScore; //スコア更新時現在の表示スコア
    private int comboNum;           //表示するコンボ
    private int currentComboNum;    //コンボ更新時現在の表示コンボ
    private int itemBonus;          //アイテムボーナスの数
    private int currentItemBonus;   //アイテムボーナス加算時の現在の表示のアイテムボーナス
    private int fishNum;            //表示する魚の数
    private int currentFishNum;     //魚の更新時のの現在表示の魚の数
    /// <summary>
    /// This is the leader's experience after this play's gain, and the counter in NekoExpNumUpdate
    /// climbs toward it.
    /// </summary>
    private int nekoExpNum;         //表示する猫の経験値

    //表示する結果
    [SerializeField]
    private GameObject[] resultScoreNumber;
    [SerializeField]
    private Text item;
    [SerializeField]
    private Text comboMax;
    [SerializeField]
    private GameObject[] fish;
    [SerializeField]
    private Image nekoImage;     //表示する猫
    [SerializeField]
    private GameObject backButton;  //タイトルへ戻るボタン


    [SerializeField]
    private ExpGauge expGuage;
    /// <summary>
    /// A separate NekoData that holds the leader's level and experience from before the gain, so it
    /// can be animated without changing the leader's own object.
    /// </summary>
    private NekoData neko;      //今回使用した猫
    [SerializeField]
    private Text nekoLv;

    /// <summary>
    /// Copied from BallManager, so later changes to that dictionary don't change this screen's
    /// count.
    /// </summary>
    private Dictionary<NekoData.NekoID, int> removableBallNum;  //攻撃した数

    [SerializeField]
    private Transform nekoResultBoard; //猫のレベルアップエフェクトを出すとき参照


    [SerializeField]
    private GameObject missionBoard;
    [SerializeField]
    MissionResultBoard missionResultBoard;



    [SerializeField]
    private GameObject SNSBonusImage;

    
    //ハイスコア
    [SerializeField]
    private GameObject highScoreBoard;
    /// <summary>
    /// Set by UpdatePlayInfo. NextStep uses it to decide whether the high-score board comes before
    /// WAIT.
    /// </summary>
    private bool hiScore;
    [SerializeField]
    private GameObject[] highScoreNumber;
    [SerializeField]
    private GameObject starKirakira;

    /// <summary>
    /// Seconds left in NEKOWAIT. It is set to 2 when FISH ends but only counts down during
    /// NEKOWAIT, so the pause starts after the experience count finishes.
    /// </summary>
    private float wait;

    [SerializeField]
    private GameObject levelUp;             //レベルの変更を知らせるやつ(気持ちレベルアップの文字が出る)

    [SerializeField]
    private Button[] SNSButton;

    //スコア表示、シェア、戻るができるようにする
    void Awake()
	{
		mode = Mode.SCORE;
		resultScore = ScoreManager.instance.score;

		//アイテムを使っていたらスコアを増やす
		if(ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP])
		{
			// Clearing the flag uses up the item, so the bonus applies to this result only.
			ItemDataManager.instance.use[ItemDataManager.KIND.ITEMSCOREUP] = false;
			// The bonus is 10% truncated, so a score of 1234 gives 123, for 1357 in all.
			itemBonus = (int)(resultScore * 0.1f);
			resultScore += itemBonus;

			// 10 %  アップ！.
			DailyMissionManager.instance.SetDailyMissionScoreItemBonus(resultScore);
		}

		fishNum = ScoreManager.instance.fish;

		//アイテムを使っていたら魚の数を増やす
		if(ItemDataManager.instance.use[ItemDataManager.KIND.ITEMFISHUP])
		{
			ItemDataManager.instance.use[ItemDataManager.KIND.ITEMFISHUP] = false;
			// The multiplier comes from FishUpRandom, and the int cast truncates the product.
			fishNum = (int)(fishNum * ItemDataManager.instance.FishUpRandom()); 

			DailyMissionManager.instance.SetDailyMissionFishItemBonus(fishNum);

		}

		//獲得した魚の数を引き出す。
		PlayerDataManager.instance.GetFish( fishNum );
        // Fish are credited and saved here in Awake, before any count-up is shown.
        PlayerDataManager.instance.SaveFish();  // セーブ。

		comboNum = ComboManager.instance.GetComboMax();

        removableBallNum = new Dictionary<NekoData.NekoID, int>(BallManager.instance.removableBallNum);

        // SetNeko reads the leader's entry from removableBallNum, so it has to run after that copy
        // is made.
        SetNeko();

		if(MissionOrderManager.instance.order)
		{
			MissionOrderManager.instance.CheckClear();
		}

        // Runs after the bonuses are applied, so the high score and the bests use the final
        // figures.
        UpdatePlayInfo();

        CheckGetSNSBonus();

    }

	/// <summary>
	/// Each frame runs the step for the current mode. VESTSCORE has no case here and stays until
	/// OffHighScoreBoard calls NextStep.
	/// </summary>
	void Update()
	{

		switch(mode)
		{
		     case Mode.SCORE:        //スコア
				ResultScoreNumUpdate();
			break;

		    case Mode.ITEMBONUS:         //アイテムボーナス
				ItemBonusNumUpdate();
			break;

		    case Mode.COMBO:        //コンボ
				ComboNumUpdate();
			break;

		    case Mode.FISH:         //獲得魚数
				FishNumUpdate();
			break;

		    case Mode.NEKO:         //獲得猫経験値
				NekoExpNumUpdate();
			break;

		    case Mode.NEKOWAIT:
				if(wait <= 0f)
				{
					NextStep();
				}
				else
				{
					wait -= Time.deltaTime;
				}
			break;

		    // No code in this class moves on from MISSION, so NextStep has to be called from
		    // outside.
		    case Mode.MISSION:
				ResultMissionUpdate();
			break;
				
			// Checked again every frame so the SNS bonus image hides as soon as the share flag
			// changes.
			case Mode.WAIT:
				CheckGetSNSBonus();
			break;
		}

	}

	/// <summary>
	/// Each element of resultScoreNumber shows one digit, chosen by keta: 1 for ones, 10 for tens,
	/// and so on. The count rises by 1 per frame, so a score of 600 takes 600 frames unless tapped.
	/// </summary>
	void ResultScoreNumUpdate()
	{
		int keta = 1;

		for(int i = 0; i < resultScoreNumber.Length; i++)
		{
			resultScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(currentResultScore, keta, resultScoreNumber[i], true);
			keta *= 10;
		}	

		if(currentResultScore >= resultScore || Input.GetMouseButtonDown(0))
		{
			// Snapping to the final value and redrawing means a tap never leaves a half-counted
			// number on screen.
			currentResultScore = resultScore;
			keta = 1;
			for(int i = 0; i < resultScoreNumber.Length; i++)
			{
				resultScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(currentResultScore, keta, resultScoreNumber[i], true);
				keta *= 10;
			}	
			NextStep();
		}
		else
		{
			currentResultScore += 1;
		}
	}

	void ItemBonusNumUpdate()
	{
		// When no item was used, itemBonus is 0 and this step ends on its first frame.
		if(currentItemBonus >= itemBonus || Input.GetMouseButtonDown(0))
		{
			currentItemBonus = itemBonus;

			NextStep();
		}
		else
		{
			currentItemBonus += 1;
		}

		item.text = "" + currentItemBonus;
	}

	void ComboNumUpdate()
	{
		if(currentComboNum >= comboNum || Input.GetMouseButtonDown(0))
		{
			currentComboNum = comboNum;

			NextStep();
		}
		else
		{
			currentComboNum += 1;
		}

		comboMax.text = "" + currentComboNum;
		
	}

	void FishNumUpdate()
	{
		int keta = 1;
		// Uses the same digit scheme as the score, drawing each digit into fish[i].
		for(int i = 0; i < fish.Length; i++)
		{
			resultScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(currentFishNum, keta, fish[i], true);
			keta *= 10;
		}	

		if(currentFishNum >= fishNum || Input.GetMouseButtonDown(0))
		{
			currentFishNum = fishNum;

			keta = 1;
			for(int i = 0; i < fish.Length; i++)
			{
				resultScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(currentFishNum, keta, fish[i], true);
				keta *= 10;
			}	

			NextStep();
		}
		else
		{
			currentFishNum += 1;
		}
	}

	/// <summary>
	/// Works on the copy neko. Each frame adds 1 experience, and the while loop raises the level as
	/// many times as the new total requires, with sound, banner and effect for each level. A tap
	/// jumps exp straight to the target, so several levels can be gained in one frame.
	/// </summary>
	void NekoExpNumUpdate()
	{
		// A cat already at its max level skips the experience display.
		if(neko.lv == neko.maxLv)
		{
			NextStep();
			return;
		}

		if(Input.GetMouseButtonDown(0))
		{
			neko.exp = nekoExpNum;
		}

		while(neko.exp >= neko.GetNekoNextExpMax())
		{
			neko.lv += 1;
			nekoLv.text = "Lv." + neko.lv + "/" + neko.maxLv;
			AudioManager.instance.PlaySE("16_レベルアップ");

			// When the banner is already shown, replaying its animation from time 0 restarts it.
			if(!levelUp.activeSelf)
			{
				levelUp.SetActive(true);
			}
			else
			{
				levelUp.GetComponent<Animator>().Play("16_LvUP",0,0);
			}

			FindObjectOfType<EffectMaker>().AddEffect(EffectManager.EffectID.LVUPKIRAKIRA, nekoResultBoard);
		}

		// When the copy reaches the target, the gauge is drawn one last time and the mode moves to
		// NEKOWAIT.
		if(neko.exp >= nekoExpNum)
		{
			neko.exp = nekoExpNum;
			expGuage.SetUp(neko);
			NextStep();
		}
		else
		{
			neko.exp += 1;
			expGuage.SetUp(neko);
		}
	}

	void ResultMissionUpdate()
	{
        missionResultBoard.MissionResultBoardUpdate();
	}

	/// <summary>
	/// Clears the mission order, then reloads the Main scene.
	/// </summary>
	void PushBackButton()
	{
		MissionOrderManager.instance.DestroyOrder();
        AudioManager.instance.PlaySE("02_キャンセル");
        AudioManager.instance.AllSEStop();
		SceneManager.LoadScene("Main");
	}

	public void NextStep()
	{
		switch(mode)
		{
            case Mode.SCORE:        //スコア
				mode = Mode.ITEMBONUS;
			break;

             case Mode.ITEMBONUS:         //アイテムボーナス
                mode = Mode.COMBO;
			break;
		
            case Mode.COMBO:        //コンボ
                mode = Mode.FISH;
			break;

            case Mode.FISH:         //獲得魚数
				mode = Mode.NEKO;
				wait = 2f;
			break;
		
            case Mode.NEKO:         //獲得猫経験値
				mode = Mode.NEKOWAIT;
			break;
		
            // When an order is active, the mission results come first, and the high-score board
            // follows from the MISSION case.
            case Mode.NEKOWAIT:
				if(!MissionOrderManager.instance.order)
				{
					if(hiScore)
					{
						mode = Mode.VESTSCORE;
						OnHighScoreBoard();
					}
					else
					{
						mode = Mode.WAIT;
						starKirakira.SetActive(true);
						OpenAd();
						backButton.SetActive(true);
						SetOnInteractable();
					}
				}
				else
				{
					mode = Mode.MISSION;
					missionBoard.SetActive(true);
					missionResultBoard.gameObject.SetActive(true);
                    missionResultBoard.SetUp();
				}
			break;
		
            case Mode.MISSION:
				missionBoard.SetActive(false);

				if(hiScore)
				{
					mode = Mode.VESTSCORE;
					starKirakira.SetActive(true);
					OnHighScoreBoard();
				}
				else
				{
					mode = Mode.WAIT;
					starKirakira.SetActive(true);
					backButton.SetActive(true);
					SetOnInteractable();
					OpenAd();
				}
			break;
				
			case Mode.VESTSCORE:
				mode = Mode.WAIT;
				starKirakira.SetActive(true);
				OpenAd();
				backButton.SetActive(true);
				SetOnInteractable();
			break;
		
            // In WAIT, the next NextStep leaves the result screen.
            case Mode.WAIT:
            PushBackButton();
			break;
		}
	}

	//今回使用した猫を最後に更新する。
	void SetNeko()
	{
		// Level and experience are copied before AddExp, so the animation starts from the old
		// values while leaderNeko holds the new ones.
		neko = new NekoData();
        NekoData leaderNeko = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader); 
        
        nekoImage.sprite = leaderNeko.GetNekoImage();
		neko.lv = leaderNeko.lv;
		neko.maxLv = leaderNeko.maxLv;
		neko.exp = leaderNeko.exp;

        //最終的な玉ごとの攻撃数を取得
        int removableNum = removableBallNum[leaderNeko.id];

        // The experience gained equals the leader's entry in removableBallNum, which must contain
        // the leader's id or the lookup above throws.
        leaderNeko.AddExp(removableNum);

		nekoExpNum = leaderNeko.exp;

		//レベル表記
		nekoLv.text = "Lv." + neko.lv + "/" + neko.maxLv;

		//レベルが上がると満タンの状態から始めて減っていくので、先に減らす
		float length = (float)(neko.exp - neko.GetNekoExpMax()) / (float)(neko.GetNekoNextExpMax() - neko.GetNekoExpMax());
		expGuage.SetLength(length);
	
	}

	void UpdatePlayInfo()
	{
        PlayerDataManager playerData = PlayerDataManager.instance;
		// The return value of UpdateHighScore marks a new high score.
		hiScore = playerData.UpdateHighScore(resultScore, PlayerDataManager.instance.leader);
		playerData.UpdateVestConnect(BallManager.instance.connectMax);
        playerData.UpdateVestCombo(comboNum);
        playerData.UpdateVestFish(fishNum);
	}

	IEnumerator CheckOpenInters()
	{
		// Waits for the ad manager's configured delay before asking it to check for an
		// interstitial.
		yield return new WaitForSeconds(AdfurikunManager.instance.durationCheckInters);
		AdfurikunManager.instance.CheckOpenInters();
	}

	public void OpenAd()
	{
		AdfurikunManager.instance.canShowInters = true;
		// The coroutine is started by name, so renaming CheckOpenInters breaks this call at
		// runtime, not at compile time.
		StartCoroutine("CheckOpenInters");
	}

	public void CheckIsTopScore()
	{
	}

    public void CheckGetSNSBonus()
    {
        // An isTweet of 0 shows the bonus banner, and any other value hides it.
        if(PlayerDataManager.instance.isTweet == 0)
        {
            SNSBonusImage.SetActive(true);
        }
        else
        {
            SNSBonusImage.SetActive(false);
        }
    }

    /// <summary>
    /// Draws resultScore digit by digit, the same way as the score counter, and plays the jingle.
    /// </summary>
    void OnHighScoreBoard()
    {
        highScoreBoard.SetActive(true);
		int keta = 1;
		for(int i = 0; i < highScoreNumber.Length; i++)
		{
			highScoreNumber[i].GetComponent<NumberImage>().NumberImageUpdate(resultScore, keta, highScoreNumber[i], true);
			keta *= 10;
		}	
        AudioManager.instance.PlaySE("23_ハイスコアジングル");
    }

    /// <summary>
    /// The way out of VESTSCORE. It hides the board and the sparkle, then NextStep moves to WAIT,
    /// which turns the sparkle back on.
    /// </summary>
    public void OffHighScoreBoard()
    {
		highScoreBoard.SetActive(false);
        OffStarkirakira();
        NextStep();
    }

    void OffStarkirakira()
    {
        starKirakira.SetActive(false);
    }

	/// <summary>
	/// Makes every share button interactable, and is called on each path into WAIT.
	/// </summary>
	public void SetOnInteractable()
	{
		for(int i = 0; i < SNSButton.Length; i++)
		{
			SNSButton[i].interactable = true;
		}
	}

	//スコアを返す
	public int GetScore()
	{
		// This value includes the item bonus, and SNS uses it in the share text.
		return resultScore;
	}
}
