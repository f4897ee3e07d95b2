/*
 * Tracks one mission's progress and clear state. Gameplay code feeds events into the AddNorma
 * methods, which either add to score or keep its maximum. CheckClear folds score into totalScore,
 * compares the sum with boundary, and on the first pass sends the reward to PresentStock. Progress
 * and the clear flag persist through SaveData under saveKey and its "Score" and "TotalScore"
 * variants. SetUp configures the attached MissionButton and Button for the menu or the result
 * screen, while MissionGroup and MissionPage aggregate clear flags above it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionData : MonoBehaviour {

	//ID
	private int _index;

	//クリア判定
	public bool clearFlag;

	//ミッションの種類
	public enum MissionKind
	{
		NEKOERASE,
		NEKOERASECATEGORY,
		SKILLUSECOUNT,
		BUMBUSECOUNT,
		CONNECTNUM,
		SCORE,
		COMBO,
		FISHNUM,
		PLAYCOUNT,
	}
	/// <summary>
	/// Within this class only AddNormaNekoErase branches on kind; the other AddNorma methods add
	/// regardless of it.
	/// </summary>
	public MissionKind kind;

	/// <summary>
	/// Used only when kind is NEKOERASECATEGORY, to pick which one of the four neko fields below
	/// must match.
	/// </summary>
	public NekoCategory.CategoryKind categoryKind;

	//ネコの要素　どれか使う
	public NekoCategory.NekoColor nekoColor;
	public NekoCategory.Ornaments nekoOrnaments;
	public NekoCategory.Appearance nekoAppearance;
	/// <summary>
	/// nekoSkill also filters AddNormaSkillUse, where SKILLMAX matches every skill.
	/// </summary>
	public NekoCategory.Skill nekoSkill;

	//爆弾の種類（スキルを一緒に使わないので
	public Bumb.Kind bumbKind;

	//ボーダ数
	public int boundary;

    //セーブキー
    public string saveKey;

    //プレゼント
    [SerializeField]
    public PresentData.Kind presentKind;
    [SerializeField]
    public NekoData.NekoID presentNekoID;
    [SerializeField]
    public ItemDataManager.KIND presentItemID;
    /// <summary>
    /// Count copied into each reward and shown by GetPresentText.
    /// </summary>
    [SerializeField]
    private int presentNum;

    //スコア（カウント
    private int score;

	//トータルスコア（これまでのゲームセッション通しただのスコア
	private int totalScore;
	/// <summary>
	/// When false, LoadMissionDataForSave starts totalScore at zero and MissionOrderManager.Order
	/// calls ResetScore, so the boundary must be reached within one order; when true, the saved
	/// TotalScore carries over.
	/// </summary>
	[SerializeField]
	bool cumulative;

    /// <summary>
    /// スクリプタブルオブジェクトに保存しているミッションのテキスト
    /// </summary>
    [SerializeField]
	public string[] missionText;

	/// <summary>
	/// ミッションのインデックス
	/// </summary>
	/// <value>The index.</value>
	public int index{
		get{ return _index; }
	}

	/// <summary>
	/// クリア判定の取得
	/// </summary>
	/// <returns><c>true</c>, if clear flag was checked, <c>false</c> otherwise.</returns>
	public bool CheckClearFlag()
	{
		return clearFlag;
	}

	/// <summary>
	/// クリア判定
	/// </summary>
	public bool CheckClear(PresentData.Reason reason){
		//スコアがボーダー数以上ならクリアフラグを立てる
		totalScore += score;
		// The session score has already been folded into totalScore, so GetScore below equals
		// totalScore; e.g. score 7, totalScore 5, boundary 10 gives totalScore 12, score 0, and 12
		// >= 10 clears.
		score = 0;
        SaveData.instance.Set(saveKey + "Score", score, false);
        SaveData.instance.Set(saveKey + "TotalScore", totalScore, false);
        bool flag = GetScore() >= boundary;
		// The reward is granted only on the change from not cleared to cleared, so repeated calls
		// never award twice, and the returned flag stays true once set.
		if (clearFlag == false) {
			if (flag == true) {
				clearFlag = true;
                SaveData.instance.Set(saveKey, 1, false);
                GetPresent (reason);
			}
		}
        //本体のセーブ
        SaveData.instance.Save();


        return clearFlag;
	}

    /// <summary>
    /// ロードしたミッションデータをセットする
    /// </summary>
    public void LoadMissionDataForSave() {
        // Only totalScore of a cumulative mission is restored; the session score always restarts
        // at zero, so a saved Score value is not read here.
        if (cumulative)
        {
            totalScore = SaveData.instance.LoadInt(saveKey + "TotalScore", 0, false);
        }
        else
        {
            totalScore = 0;
        }

        // Any stored value other than 1, including the passed default 0, leaves the mission
        // uncleared.
        int value = SaveData.instance.LoadInt(saveKey, 0, false);
        if (value == 1) {
            clearFlag = true;
        } else {
            clearFlag = false;
        }
        score = 0;
    }

	/// <summary>
	/// ミッションボタンのセット
	/// </summary>
	/// <param name="flag">If set to <c>true</c> mode.</param>
	public void SetUp(bool flag){
		
		// Menu mode: a cleared mission's button is disabled and shows the clear image.
		if (flag == true) {
			gameObject.GetComponent<MissionButton>().mode = MissionButton.Mode.MAIN;
			gameObject.GetComponent<Button>().interactable = !clearFlag;
			ClearImageSet(clearFlag);
		} else {
			// Result mode disables every button and refreshes the clear image for all missions
			// except the ordered one, whose image is left unchanged here; this reads
			// MissionOrderManager.instance.orderMission, so an order must be active.
			gameObject.GetComponent<MissionButton>().mode = MissionButton.Mode.RESULT;
			gameObject.GetComponent<Button>().interactable = false;
			if (CheckIndex (MissionOrderManager.instance.orderMission.index) == false) {
				ClearImageSet (clearFlag);
			}
		}

	}

	/// <summary>
	/// クリア画像のセットを行う
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void ClearImageSet(bool flag){
		// Expects a child named "clear"; Transform.Find returns null otherwise and the call
		// throws.
		transform.Find ("clear").gameObject.SetActive (flag);
	}

	/// <summary>
	/// 消えたネコの数を調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaNekoErase(NekoData nekoData,int num){
		// Kinds other than the two erase kinds add nothing here.
		switch (kind) {
		case MissionKind.NEKOERASE:
			score += num;
			break;
		case MissionKind.NEKOERASECATEGORY:
			AddNormaNekoEraseCategory (nekoData,num);
			break;
		}	
	}

	/// <summary>
	/// 消えたネコのカテゴリーを調べノルマ達成度をセットを行う
	/// </summary>
	private void AddNormaNekoEraseCategory(NekoData nekoData,int num){
		// categoryKind chooses the single neko attribute that must match; any other category adds
		// nothing.
		switch (categoryKind) {
		case NekoCategory.CategoryKind.NEKOCOLOR:
			AddNormaNekoEraseCategoryColor (nekoData,num);
			break;
		case NekoCategory.CategoryKind.ORNAMENTS:
			AddNormaNekoEraseCategoryOrnaments (nekoData,num);
			break;
		case NekoCategory.CategoryKind.APPEARANCE:
			AddNormaNekoEraseCategoryAppearance (nekoData,num);
			break;
		case NekoCategory.CategoryKind.SKILL:
			AddNormaNekoEraseCategorySkill (nekoData,num);
			break;
		}
	}
	/// <summary>
	/// ネコの色などを調べ一致していたら加算する
	/// </summary>
	private void AddNormaNekoEraseCategoryColor(NekoData nekoData,int num){
		if (nekoData.color == nekoColor) {
			score += num;
		}
	}
	/// <summary>
	/// Ornaments and appearance are arrays, and the break adds num at most once per call even when
	/// the value appears several times.
	/// </summary>
	private void AddNormaNekoEraseCategoryOrnaments(NekoData nekoData,int num){
		for (int i = 0; i < nekoData.ornaments.Length; i++) {
			if (nekoData.ornaments [i] == nekoOrnaments) {
				score += num;
				break;
			}
		}	
	}
	private void AddNormaNekoEraseCategoryAppearance(NekoData nekoData,int num){
		for (int i = 0; i < nekoData.appearance.Length; i++) {
			 if(nekoData.appearance[i] == nekoAppearance){
				score += num;
				break;
			}
		}	
	}
	private void AddNormaNekoEraseCategorySkill(NekoData nekoData,int num){
		if (nekoData.skillCategory == nekoSkill) {
			score += num;
		}
	}

	/// <summary>
	/// スキル使用回数を調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaSkillUse(NekoData nekoData,int num){
		// SKILLMAX in nekoSkill works as a wildcard that counts every skill use.
		if (nekoData.skillCategory == nekoSkill || nekoSkill == NekoCategory.Skill.SKILLMAX) {
			score += num;
		}
	}
	/// <summary>
	/// 爆弾が使用された回数を調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaBumbUse(Bumb.Kind kind,int num){
		// Bumb.Kind.ALL works as a wildcard that counts every bomb kind.
		if (bumbKind == kind || bumbKind == Bumb.Kind.ALL) {
			score += num;
		}
	}

	/// <summary>
	/// 連結数を調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaConnectNum(int num){
		// Best-of rather than sum: score keeps the largest value seen since the last reset, e.g.
		// connections of 4, 9 and 6 leave score 9.
		if(num > score){
			score = num;
		}
	}

	/// <summary>
	/// コンボ数を調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaComboNum(int num){
		// Same maximum rule as AddNormaConnectNum.
		if (num > score) {
			score = num;
		}
	}

	/// <summary>
	/// 釣った魚の数を調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaFishNum(int num){
		// Same maximum rule as AddNormaConnectNum.
		if (num > score) {
			score = num;
		}
	}

	/// <summary>
	/// スコアを調べノルマ達成度をセットを行う
	/// </summary>
	public void AddNormaScore(int num){
		// Same maximum rule as AddNormaConnectNum.
		if (num > score) {
			score = num;
		}
	}

	/// <summary>
	/// Adds one per call, whatever kind is.
	/// </summary>
	public void AddPlayCount(){
		score += 1;
	}

	/// <summary>
	/// 現在の達成数を返す
	/// </summary>
	public int GetScore(){
		// score holds the current session and totalScore the amount already folded in; CheckClear
		// zeroes score when folding, so nothing is counted twice.
		return score + totalScore;
	}

	/// <summary>
	/// 報酬テキストを取得する
	/// </summary>
	public string GetPresentText(){

		// Builds "×", then presentNum, then a counter suffix chosen by presentKind; an unmatched
		// kind yields an empty string.
		string text = string.Empty;

		NekoData nekoData = null;
		ItemData itemData = null;

		switch (presentKind) {
		case PresentData.Kind.FISH:
			text = "×" + presentNum + "匹ゲット";
			break;
		case PresentData.Kind.NEKOCAN:
			text = "×" + presentNum + "個ゲット";
			break;
        case PresentData.Kind.HEART:
            text = "×" + presentNum + "個ゲット";
            break;
        case PresentData.Kind.NEKO:
			nekoData = NekoDataManager.instance.GetNekoData (presentNekoID);
			text = "×" + presentNum + "匹ゲット";
			break;
		case PresentData.Kind.ITEM:
			itemData = ItemDataManager.instance.GetItemData (presentItemID);
			text = "×" + presentNum + "個ゲット";
			break;
		case PresentData.Kind.GATYA:
			text = "×" + presentNum + "枚ゲット";
			break;
		}

		return text;
	}

	/// <summary>
	/// インデックスをセットする
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void SetIndex(int id){
		_index = id;
	}

	/// <summary>
	/// インデックスのチェックを行う
	/// </summary>
	/// <returns><c>true</c>, if index was checked, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool CheckIndex(int id){
		if (index == id) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Builds a PresentData for this mission's reward and hands it to PresentStock; CheckClear
	/// calls it on the first clear.
	/// </summary>
	public void GetPresent(PresentData.Reason reason){
		PresentData data = new PresentData ();
		NekoData nekoData = null;
		ItemData itemData = null;

		// Round-tripping through the default string form drops fractions of a second, so
		// presentDate holds whole seconds in local time.
		string dateTime = System.DateTime.Now.ToString ();
		data.presentDate = System.DateTime.Parse (dateTime);
		data.reason = reason;

		// Set before the switch so the count is filled even when presentKind matches no case, in
		// which case kind keeps its default.
		data.presentNum = presentNum;
		switch (presentKind) {
		case PresentData.Kind.FISH:
			data.kind = PresentData.Kind.FISH;
			data.presentNum = presentNum;
			break;
		case PresentData.Kind.NEKOCAN:
			data.kind = PresentData.Kind.NEKOCAN;
			data.presentNum = presentNum;
			break;
        case PresentData.Kind.HEART:
            data.kind = PresentData.Kind.HEART;
            data.presentNum = presentNum;
            break;
        case PresentData.Kind.NEKO:
			// The NEKO and ITEM cases read id or kind from the looked-up record, so the lookup
			// must return one.
			nekoData = NekoDataManager.instance.GetNekoData (presentNekoID);
			data.kind = PresentData.Kind.NEKO;
			data.nekoID = nekoData.id;
			data.presentNum = presentNum;
			break;
		case PresentData.Kind.ITEM:
			itemData = ItemDataManager.instance.GetItemData (presentItemID);
			data.kind = PresentData.Kind.ITEM;
			data.itemID = itemData.kind;
			data.presentNum = presentNum;
			break;
		case PresentData.Kind.GATYA:
			data.kind = PresentData.Kind.GATYA;
			data.presentNum = presentNum;
			break;
		}
		PresentStock.instance.AddPresent (data);
	}

	/// <summary>
	/// Overwrites totalScore without saving; a later Save or CheckClear writes it.
	/// </summary>
	public void SetTotalScore(int total){
		totalScore = total;
	}

	public int GetPresentNum(){
		return presentNum;
	}

	public bool CheckCumulative(){
		return cumulative;
	}

	/// <summary>
	/// Zeroes both counters and writes them at once, so a restart also wipes the saved TotalScore;
	/// clearFlag is left untouched.
	/// </summary>
	public void ResetScore(){
		score = 0;
		totalScore = 0;
        SaveData.instance.Set(saveKey + "Score", score, false);
        SaveData.instance.Set(saveKey + "TotalScore", totalScore, false);
        SaveData.instance.Save();
	}

    /// <summary>
    /// Writes the clear flag as 1 or 0 plus both counters as they stand, whereas CheckClear writes
    /// score only after folding it to zero.
    /// </summary>
    public void Save()
    {
        if (clearFlag)
        {
            SaveData.instance.Set(saveKey, 1, false);
        }
        else
        {
            SaveData.instance.Set(saveKey, 0, false);
        }
        SaveData.instance.Set(saveKey + "Score", score, false);
        SaveData.instance.Set(saveKey + "TotalScore", totalScore, false);
        SaveData.instance.Save();
    }
}
