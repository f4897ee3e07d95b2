/*
 * Collects the MissionData on its direct children and treats the group as cleared once every child
 * mission is cleared, granting the group's own reward a single time through PresentStock. Its
 * clear flag persists through SaveData under saveKey. SetUp, GetMissionButton and MissionSave
 * forward to each child mission, and MissionPage drives this class from above.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionGroup : MonoBehaviour {
	public bool clearFlag;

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

    /// <summary>
    /// Filled in Awake in child order; a child without MissionData adds a null entry.
    /// </summary>
    List<MissionData> mission;

    /// <summary>
    /// ミッションを取得する
    /// </summary>
    void Awake(){
		mission = new List<MissionData> ();
		for (int i = 0; i < transform.childCount; i++) {
			mission.Add (transform.GetChild (i).GetComponent<MissionData> ());
		}
	}

    public void LoadClearFlag(){
	}

	/// <summary>
	/// クリア判定を行う
	/// </summary>
	public bool CheckClear(){
		// Counts down from the child total for each cleared mission, so an empty group starts at
		// zero and counts as cleared; three missions with two cleared leave i = 1 and flag false.
		int i = mission.Count;
		bool flag = false;
		for(int j = 0;j < mission.Count;j++){
			MissionData md = mission [j];
			if (md.CheckClearFlag () == true) {
				i--;
			}		
		}
		flag = (i == 0);

		// The reward is granted only on the first change to cleared, and the stored flag is
		// returned, so the result stays true afterward.
		if (clearFlag == false) {
			if (flag == true) {
				clearFlag = true;
                SaveData.instance.Set(saveKey, 1, false);
                SaveData.instance.Save();
                GetPresent ();
			}
		}       		

		return clearFlag;
	}

	/// <summary>
	/// ロードしたミッションデータをセットする
	/// </summary>
	public void LoadMissionGroupForSave() {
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
		for(int i = 0;i < mission.Count;i++){
			MissionData md = mission [i];
			md.SetUp (flag);
		}
	}

	/// <summary>
	/// 報酬テキストを取得する
	/// </summary>
	public string GetPresentText(){
		
		// Same text rule as MissionData.GetPresentText: "×", presentNum and a suffix by
		// presentKind, or empty for an unmatched kind.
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
		// Returns the first child whose index equals id, or null when none does, which lets
		// MissionPage go on to the next group.
		for (int i = 0; i < mission.Count; i++) {
			MissionData md = mission [i];
			if (md.CheckIndex (id) == true) {
				return md.gameObject;
			}
		}
		return null;
	}

	public void GetPresent(){
		// Mirrors MissionData.GetPresent but always uses REASON_MISSION; the timestamp likewise
		// keeps whole seconds.
		PresentData data = new PresentData ();
		NekoData nekoData = null;
		ItemData itemData = null;

		string dateTime = System.DateTime.Now.ToString ();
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
    /// Writes only the group's own flag; MissionSave handles the child missions.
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
        SaveData.instance.Save();
    }

    /// <summary>
    /// Each MissionData.Save writes that mission's flag and counters and commits at once.
    /// </summary>
    public void MissionSave() {
        for (int i = 0; i < mission.Count; i++) {
            mission[i].Save();
        }
    }
}
