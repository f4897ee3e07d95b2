/*
 * Holds one page of missions at a difficulty. Awake collects the MissionGroup components under a
 * child named "MissionGroup", and CheckClear asks each group to check itself, treating the page as
 * cleared once every group is. On the first clear it saves the flag under saveKey and sends its
 * reward to PresentStock. SetUp, GetMissionButton and MissionGroupSave forward down through the
 * groups to the individual missions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionPage : MonoBehaviour {

	//クリアフラグ
	public bool clearFlag;

	//モード
	public enum MODE{
		EASY,
		NORMAL,
		HARD
	}
	public MODE mode;

    //セーブキー
    public string saveKey;

    //プレゼント
    [SerializeField]
    public PresentData.Kind presentKind;
    [SerializeField]
    public NekoData.NekoID presentNekoID;
    [SerializeField]
    public ItemDataManager.KIND presentItemID;
    [SerializeField]
    private int presentNum;

	//ミッショングループ
	List<MissionGroup> missionGroup;

	/// <summary>
	/// ミッショングループを取得しリストに保存しておく
	/// </summary>
	void Awake(){
		missionGroup = new List<MissionGroup> ();
		// Transform.Find returns null when no such child exists, and the loop then throws.
		Transform groupParent = transform.Find ("MissionGroup");
		for (int i = 0; i < groupParent.childCount; i++) {
			missionGroup.Add (groupParent.GetChild (i).GetComponent<MissionGroup> ());
		}
	}

	public void LoadClearFlag(){
    }

	/// <summary>
	/// クリア判定を行う
	/// </summary>
	public bool CheckClear(){
		// Every group's CheckClear runs even after one fails, so each group can still award its
		// own reward; with two of three groups cleared, i ends at 1.
		int i = missionGroup.Count;
		bool flag = false;
		for(int j = 0;j < missionGroup.Count;j++){
			MissionGroup mg = missionGroup [j];
			if (mg.CheckClear () == true) 
			{
				i--;
			}
		}
		flag = (i == 0);

		// The reward is granted once, on the first pass where all groups are cleared.
		if (clearFlag == false) 
		{
			if (flag == true) 
			{
				clearFlag = true;
                SaveData.instance.Set(saveKey, 1, false);
                SaveData.instance.Save();
                GetPresent ();
			}
		}
		// Returns this call's result rather than the stored clearFlag, unlike
		// MissionGroup.CheckClear.
		return flag;
	}

	public void LoadMissionPageForManager(){
	}

	/// <summary>
	/// ロードしたミッションデータをセットする
	/// </summary>
	public void LoadMissionPageForSave() {
        // Any stored value other than 1 means not cleared.
        int value = SaveData.instance.LoadInt(saveKey, 0, false);
        if (value == 1) {
            clearFlag = true;
        } else {
            clearFlag = false;
        }
    }

    /// <summary>
    /// ミッションのセットを行う
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void SetUp(bool flag){
		// flag true is the menu setup and false the result screen, as handled in
		// MissionData.SetUp.
		for (int i = 0; i < missionGroup.Count; i++) {
			MissionGroup mg = missionGroup [i];
			mg.SetUp (flag);
		}
	}

	/// <summary>
	/// 報酬テキストを取得する
	/// </summary>
	public string GetPresentText(){

		// Builds "×", presentNum and a suffix chosen by presentKind; empty for an unmatched kind.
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
	/// 受け取ったミッションIDを持っているミッションボタンを取得する
	/// </summary>
	/// <returns>The mission button.</returns>
	/// <param name="id">Identifier.</param>
	public GameObject GetMissionButton(int id){
		// Searches the groups in order and returns the first matching mission object, or null when
		// no group holds that id.
		for (int i = 0; i < missionGroup.Count; i++) {
			MissionGroup mg = missionGroup [i];
			GameObject obj = mg.GetMissionButton (id);
			if (obj != null) {
				return obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Same construction as MissionGroup.GetPresent, with REASON_MISSION.
	/// </summary>
	public void GetPresent(){
		PresentData data = new PresentData ();
		NekoData nekoData = null;
		ItemData itemData = null;

		string dateTime = System.DateTime.Now.ToString ();
		// The string round trip keeps whole seconds in local time.
		data.presentDate = System.DateTime.Parse (dateTime);
		data.reason = PresentData.Reason.REASON_MISSION;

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
    /// クリアフラグを保存する
    /// </summary>
    public void Save()
    {
        // Saves only the page flag; MissionGroupSave covers the groups and missions.
        if (clearFlag)
        {
            SaveData.instance.Set(saveKey, 1, false);
        }
        else
        {
            SaveData.instance.Set(saveKey, 0, false);
        }
        SaveData.instance.Save();
    }

    /// <summary>
    /// ミッションデータを保存する
    /// </summary>
    public void MissionGroupSave() {
        // For each group, saves its flag first and then every child mission's flag and counters.
        for (int i = 0; i < missionGroup.Count; i++)
        {
            missionGroup[i].Save();
            missionGroup[i].MissionSave();
        }
    }
}
