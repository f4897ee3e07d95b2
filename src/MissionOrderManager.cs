/*
 * Keeps one instance across scene loads that records the mission the player chose, along with its
 * group and page. Order must run before CheckClear or CheckCategory, since both read orderMission.
 * DestroyOrder clears all of it and releases the page from MissionDataManager.
 */
using UnityEngine;

/// <summary>
/// 選択されたミッションを管理する
/// </summary>
public class MissionOrderManager : MonoBehaviour {

	private static MissionOrderManager _instance = null;

	public static MissionOrderManager instance{
		get{ return _instance;}
	}

	public MissionPage orderMissionPage;
	public MissionGroup orderMissionGroup;
	public bool order;
	public MissionData orderMission;

	public bool orderClearFlag;
	public bool orderGroupFlag;
	public bool orderPageFlag;

	/// <summary>
	/// The first instance becomes the singleton and survives scene loads, and later copies destroy
	/// their own object.
	/// </summary>
	void Awake(){
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
	/// <summary>
	/// ミッションの指定
	/// </summary>
	public void Order(MissionData mission,MissionPage page){
		order = true;

		orderMission = mission;
		// Non-cumulative missions start from zero, including the saved TotalScore.
		if (orderMission.CheckCumulative () == false) {
			orderMission.ResetScore ();
		}

		// The group is the MissionGroup on the mission's parent transform.
		orderMissionGroup = orderMission.transform.parent.GetComponent<MissionGroup> ();
		orderMissionPage = page;
		MissionDataManager.instance.SetMissionPage (page.gameObject);

		orderClearFlag = false;
		orderGroupFlag = false;
		orderPageFlag = false;
	}

	/// <summary>
	/// クリア判定の実行　
	/// </summary>
	public bool CheckClear(){
		// Checks cascade upward: the group is checked only if the mission is cleared, and the page
		// only if the group is, and each level may grant its reward.
		orderClearFlag = orderMission.CheckClear (PresentData.Reason.REASON_MISSION);
		if (orderClearFlag == true) {
			orderGroupFlag = orderMission.transform.parent.GetComponent<MissionGroup> ().CheckClear ();
			if(orderGroupFlag == true)
				orderPageFlag = orderMissionPage.CheckClear ();
		}
		return orderClearFlag;
	}

	/// <summary>
	/// オーダー情報の削除
	/// </summary>
	public void DestroyOrder(){
		order = false;
		orderMission = null;
		orderMissionGroup = null;
		orderMissionPage = null;

		orderClearFlag = false;
		orderGroupFlag = false;
		orderPageFlag = false;
		MissionDataManager.instance.DestroyMissionPage ();
	}

	/// <summary>
	/// Reads orderMission, so it throws while no order is active.
	/// </summary>
	public bool CheckCategory(MissionData.MissionKind missionKind){
		if (orderMission.kind == missionKind) {
			return true;
		} else {
			return false;
		}
	}
}
