using UnityEngine;

/// <summary>
/// Mission selection screen.
/// </summary>
public class MissionMenu : MonoBehaviour {

	[SerializeField]
	private MissionSelectBoard missionSelectBoard;

	//選択中のミッション
	private MissionData selectMission;

	/// <summary>
	/// ミッションボタンから: そのミッションの選択ボードを出す
	/// </summary>
	public void SelectMission(GameObject button, int id) {
		selectMission = button.GetComponent<MissionData> ();
		missionSelectBoard.gameObject.SetActive (true);
		missionSelectBoard.SetUp (selectMission, id);
	}

	/// <summary>
	/// 選択ボードの受注ボタン: 受注してパズル開始画面へ
	/// </summary>
	public void PushOrderButton() {
		// ミッション → グループ → "MissionGroup" → ページ
		MissionPage page = selectMission.transform.parent.parent.parent.GetComponent<MissionPage> ();
		MissionOrderManager.instance.Order (selectMission, page);
		FindObjectOfType<MainButtonManager> ().ChangeSelectMenu (MainButtonManager.MODE.PUZZLESTARTMENU);
	}
}
