/*
 * Fills the result screen's mission panel from the mission held by MissionOrderManager. Once the
 * tap prompt is showing, a tap moves ResultManager to its next step.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission part of the result screen.
/// </summary>
public class MissionResultBoard : MonoBehaviour {

	[SerializeField]
	private Text missionText;       //ミッションの文
	[SerializeField]
	private Text result;            //達成数/ボーダー
	[SerializeField]
	private Image presentImage;
	[SerializeField]
	private Text presentText;
	[SerializeField]
	private GameObject stamp;       //クリアのスタンプ（演出の終わりでMissionResultStamp.End）
	[SerializeField]
	private GameObject next;        //タップで次へ（スタンプの演出が終わってから出る）

	//オーダーしたミッションの結果を出す
	public void SetUp() {
		MissionOrderManager order = MissionOrderManager.instance;
		MissionData mission = order.orderMission;

		missionText.text = string.Join("\n", mission.missionText);
		// For example, a score of 12 against a boundary of 20 shows "12/20".
		result.text = mission.GetScore() + "/" + mission.boundary;
		presentImage.sprite = GetComponent<MissionResult>().SetObjectImage(mission.presentKind, mission.presentNekoID, mission.presentItemID);
		presentText.text = mission.GetPresentText();

		// On a clear the stamp shows and the prompt stays hidden until the stamp effect turns it
		// on; otherwise the prompt shows at once.
		stamp.SetActive(order.orderClearFlag);
		next.SetActive(!order.orderClearFlag);
	}

	public void MissionResultBoardUpdate() {
		// Only a press made in a frame where the prompt is active advances the screen.
		if (next.activeSelf && Input.GetMouseButtonDown(0)) {
			FindObjectOfType<ResultManager>().NextStep();
		}
	}
}
