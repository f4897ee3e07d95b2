using UnityEngine;

/// <summary>
/// Builds the mission pages as its children. The page on show, the last child, is the one
/// selected in MissionDataManager (selectPageNum), which the page icons change.
/// </summary>
public class MissionPageMaker : MonoBehaviour {

	[SerializeField]
	private int _rowCount;
	public int rowCount { get { return _rowCount; } }

	[SerializeField]
	private MissionListIconMaker missionListIconMaker;

	//表示中のページ
	private GameObject page;
	private int pageNum;

	void Awake(){
		MakePage ();
	}

	void Update(){
		// ページが送られたら作り直し、アイコン側のモード表示も新しいページにする
		if (pageNum != MissionDataManager.instance.selectPageNum) {
			Destroy (page);
			MakePage ();
			missionListIconMaker.UpdateSprite ();
		}
	}

	void MakePage(){
		pageNum = MissionDataManager.instance.selectPageNum;
		page = MissionDataManager.instance.MakeMissionPage (pageNum);
		page.transform.SetParent (transform, false);
		page.GetComponent<MissionPage> ().SetUp (true);
	}
}
