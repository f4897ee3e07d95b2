/*
 * Shows the ordered mission's progress as "current/boundary" plus a unit, refreshing every frame
 * from MissionOrderManager's orderMission; at Awake it hides itself when no order is active.
 */
using UnityEngine;
using UnityEngine.UI;


public class MissionNormaBoard : MonoBehaviour {

	[SerializeField]
	private Text norma;

	MissionOrderManager missionOrderManager;

	void Awake(){
		missionOrderManager = MissionOrderManager.instance;
		gameObject.SetActive (missionOrderManager.order);
	}

	void Update(){
		// Skips the frame while no mission is ordered, leaving the previous text.
		MissionData mission = missionOrderManager.orderMission;
		if (mission == null)
			return;
		
		string text = null;

		// The unit suffix depends on the kind; PLAYCOUNT matches no case, so text stays null for
		// it.
		switch (mission.kind) {
		case MissionData.MissionKind.NEKOERASE:
			text = mission.GetScore () + "/" + mission.boundary + "匹";
			break;
		case MissionData.MissionKind.NEKOERASECATEGORY:
			text = mission.GetScore () + "/" + mission.boundary + "匹";
			break;
		case MissionData.MissionKind.SKILLUSECOUNT:
			text = mission.GetScore () + "/" + mission.boundary + "回";
			break;
		case MissionData.MissionKind.BUMBUSECOUNT:
			text = mission.GetScore () + "/" + mission.boundary + "コ";
			break;
		case MissionData.MissionKind.CONNECTNUM:
			text = mission.GetScore () + "/" + mission.boundary + "コネクト";
			break;
		case MissionData.MissionKind.SCORE:
			text = mission.GetScore () + "/" + mission.boundary + "点";
			break;
		case MissionData.MissionKind.COMBO:
			text = mission.GetScore () + "/" + mission.boundary + "コンボ";
			break;
		case MissionData.MissionKind.FISHNUM:
			text = mission.GetScore () + "/" + mission.boundary + "匹";
			break;
		}

		norma.text = text;
	}
}
