/*
 * Holds one gacha's pools of cats and runs its draws. Each draw works from a per-player box: every
 * cat whose skill is below its limit level gets boxNum copies. A draw removes one copy. The counts
 * are kept in SaveData under saveKey plus "neko" or "upneko" plus the cat id. Awake builds the
 * normal pool from the "normal" child and the rate-up pool from the "up" child. GatyaSelect picks
 * a pool using up, and each select method reloads the counts, refills the box when needed, and
 * picks a cat weighted by its remaining copies. The gacha also decides whether it is in season
 * from its configured start and end fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class GatyaData : MonoBehaviour
{
  [SerializeField]
  private string _saveKey = string.Empty;
  public string saveKey {
    get {
      return _saveKey;
    }
  }
  
  [SerializeField]
  private string gatyaName = string.Empty;
  [SerializeField]
  private int boxNum = 3;

  /// <summary>
  /// When set, CheckInEventSeason reports in season without looking at the date fields.
  /// </summary>
  [SerializeField]
  private bool isEvent;
  [Header("EventStart")]
  [SerializeField]
  private int startYear;
  [SerializeField]
  private int startMonth;
  [SerializeField]
  private int startDay;
  [SerializeField]
  private int startHour;


  [Header("EventEnd")]
  [SerializeField]
  private int endYear;
  [SerializeField]
  private int endMonth;
  [SerializeField]
  private int endDay;
  [SerializeField]
  private int endHour;

  private bool isEventSeason = false;

	public List<GatyaNekoData> gatyaNekoList;
	public List<GatyaNekoData> gatyaUpNekoList;

	/// <summary>
	/// Remaining copies for each cat in the normal pool; its keys are exactly the cats in
	/// gatyaNekoList.
	/// </summary>
	public Dictionary<NekoData.NekoID, int> gatyaNekoDic ;

  [SerializeField]
  private float up;

	public Dictionary<NekoData.NekoID, int> gatyaUpNekoDic;

  [SerializeField]
  public Sprite bannerImage;
  [SerializeField]
  private Sprite _titleImage;
  public Sprite titleImage {
    get {
      return _titleImage;
    }
  }

  [SerializeField]
  private GameObject _moreDetail;
  public GameObject moreDetail {
    get {
      return _moreDetail;
    }
  }

  [SerializeField]
  public string[] nameList;

  void Awake() {
    InitGatyaList();
  }

  /// <summary>
  /// Builds both pools from the "normal" and "up" children, skipping cats whose skill already
  /// equals its limit level. Counts start at 0 and are loaded from saved data on each draw. A pool
  /// left empty sets its full flag, which steers the draw to the other pool. Both children must
  /// exist, or Find returns null and the loop throws.
  /// </summary>
  private void InitGatyaList() {
    gatyaNekoList = new List<GatyaNekoData>();
    gatyaUpNekoList = new List<GatyaNekoData>();

    gatyaNekoDic = new Dictionary<NekoData.NekoID, int>();
    gatyaUpNekoDic = new Dictionary<NekoData.NekoID, int>();

    Transform nekoObjects = transform.Find("normal");

    for (int i = 0; i < nekoObjects.childCount; i++) {
	    GameObject nekoObject = nekoObjects.GetChild(i).gameObject;
	    NekoData w = NekoDataManager.instance.GetNekoData(nekoObject.GetComponent<GatyaNekoData>().nekoID);

	    if (w.skill.level == w.skill.limitLevel) {
		    continue;
	    }

	    gatyaNekoList.Add(nekoObject.GetComponent<GatyaNekoData>());
	    // Dictionary.Add throws on a repeated id, so a cat may appear only once in each pool.
	    gatyaNekoDic.Add(nekoObject.GetComponent<GatyaNekoData>().nekoID, 0);
    }

    nekoObjects = transform.Find("up");

    for (int i = 0; i < nekoObjects.childCount; i++) {
	    GameObject nekoObject = nekoObjects.GetChild(i).gameObject;
	    NekoData w = NekoDataManager.instance.GetNekoData(nekoObject.GetComponent<GatyaNekoData>().nekoID);

	    if (w.skill.level == w.skill.limitLevel) {
		    continue;
	    }

	    gatyaUpNekoList.Add(nekoObject.GetComponent<GatyaNekoData>());
	    gatyaUpNekoDic.Add(nekoObject.GetComponent<GatyaNekoData>().nekoID, 0);
    }

    if (gatyaNekoList.Count <= 0) {
	    _normalFull = true;
    }
    if (gatyaUpNekoList.Count <= 0) {
	    _upFull = true;
    }
  }

  /// <summary>
  /// Reloads every pooled cat's count from SaveData, with 0 for keys never saved. On a first draw
  /// the box is therefore all zeros, which triggers a refill.
  /// </summary>
  public void CreatePersonalGatyaTable() {
    
    for (int i = 0; i < gatyaNekoList.Count; i++) {
      gatyaNekoDic[gatyaNekoList[i].nekoID] = SaveData.instance.LoadInt(_saveKey + "neko" + gatyaNekoList[i].nekoID, 0);
      Debug.Log("ねこ" + i + "には" + gatyaNekoDic[gatyaNekoList[i].nekoID] + "コ入っています");
    }

    for (int i = 0; i < gatyaUpNekoList.Count; i++) {
      gatyaUpNekoDic[gatyaUpNekoList[i].nekoID] = SaveData.instance.LoadInt(_saveKey + "upneko" + gatyaUpNekoList[i].nekoID, 0);
      Debug.Log("ねこ" + i + "には" + gatyaUpNekoDic[gatyaUpNekoList[i].nekoID] + "コ入っています");
    }

  }

  /// <summary>
  /// Removes one copy of the drawn cat and writes the new count back. If the cat's skill equals its
  /// limit level when this runs, its count is set to 0 instead. A zero weight can't be picked, and
  /// it makes IsResetTable request a refill on the next draw.
  /// </summary>
  public void UpdatePersonalGatyaTable(NekoData.NekoID index) {
    
    NekoData nekoData = NekoDataManager.instance.GetNekoData(index);
    if (nekoData.skill.level == nekoData.skill.limitLevel) {
      gatyaNekoDic[index] = 0;
      SaveData.instance.Set(_saveKey + "neko" + index, 0);
    } else {
      // The pre-decrement updates the dictionary and the saved value together; for example, 3
      // becomes 2.
      SaveData.instance.Set(_saveKey + "neko" + index, --gatyaNekoDic[index]);
      Debug.Log("ねこ配列" + index + "に" + gatyaNekoDic[index] + "コ入れます");
    }

    SaveData.instance.Save();
  }

  /// <summary>
  /// Same bookkeeping for the rate-up pool, using the "upneko" key prefix.
  /// </summary>
  public void UpdatePersonalUpGatyaTable(NekoData.NekoID index) {
    NekoData nekoData = NekoDataManager.instance.GetNekoData(index);
    if (nekoData.skill.level == nekoData.skill.limitLevel) {
      gatyaUpNekoDic[index] = 0;
      SaveData.instance.Set(_saveKey + "upneko" + index, 0);
    } else {
      SaveData.instance.Set(_saveKey + "upneko" + index, --gatyaUpNekoDic[index]);
      Debug.Log("ねこ配列" + index + "に" + gatyaUpNekoDic[index] + "コ入れます");
    }

    SaveData.instance.Save();
  }

  /// <summary>
  /// Refills the box. It rebuilds both pools from the child objects, again skipping capped cats,
  /// gives each remaining cat boxNum copies and saves them, then recomputes both full flags from
  /// the new pool sizes.
  /// </summary>
  private void InitializePersonalGatyaTable() {
		Transform nekoObjects = transform.Find("normal");
    gatyaNekoList = new List<GatyaNekoData>();
    gatyaNekoDic = new Dictionary<NekoData.NekoID, int>();

    Debug.Log("個人ガチャテーブルを初期化します");
    for (int i = 0; i < nekoObjects.childCount; i++) {
      GameObject nekoObject = nekoObjects.GetChild(i).gameObject;
      NekoData nekoData = NekoDataManager.instance.GetNekoData(nekoObject.GetComponent<GatyaNekoData>().nekoID);

      if (nekoData.skill.level == nekoData.skill.limitLevel) {
        continue;
      }

      gatyaNekoList.Add(nekoObject.GetComponent<GatyaNekoData>());
      gatyaNekoDic.Add(nekoObject.GetComponent<GatyaNekoData>().nekoID, boxNum);
      SaveData.instance.Set(_saveKey + "neko" + nekoObject.GetComponent<GatyaNekoData>().nekoID, boxNum);
    }

    gatyaUpNekoList = new List<GatyaNekoData>();
    gatyaUpNekoDic = new Dictionary<NekoData.NekoID, int>();

    Debug.Log("個人ガチャテーブルを初期化します");
    nekoObjects = transform.Find("up");
    for (int i = 0; i < nekoObjects.childCount; i++) {
      GameObject nekoObject = nekoObjects.GetChild(i).gameObject;
      NekoData nekoData = NekoDataManager.instance.GetNekoData(nekoObject.GetComponent<GatyaNekoData>().nekoID);

      if (nekoData.skill.level == nekoData.skill.limitLevel) {
        continue;
      }

      gatyaUpNekoList.Add(nekoObject.GetComponent<GatyaNekoData>());
      gatyaUpNekoDic.Add(nekoObject.GetComponent<GatyaNekoData>().nekoID, boxNum);
      SaveData.instance.Set(_saveKey + "upneko" + nekoObject.GetComponent<GatyaNekoData>().nekoID, boxNum);
    }
    _normalFull = gatyaNekoList.Count <= 0;
    _upFull = gatyaUpNekoList.Count <= 0;
    SaveData.instance.Save();
  }

  /// <summary>
  /// Returns true as soon as any single normal-pool cat has 0 copies, so a refill does not wait for
  /// all of them to run out. Only the normal pool is checked, even when this is called from the
  /// rate-up draw.
  /// </summary>
  private bool IsResetTable() {
    bool flag = false;
    for(int i = 0; i < gatyaNekoList.Count; i++) {
      if (gatyaNekoDic[gatyaNekoList[i].nekoID] <= 0) {
        flag = true;
        break;
      }
    }
    return flag;
  }

  private bool _normalFull;

  private bool _upFull;

  public bool normalFull {
    get {
      return _normalFull;
    }
  }
  public bool upFull {
    get {
      return _upFull;
    }
  }

  /// <summary>
  /// Because &amp;&amp; binds tighter than ||, the condition reads (roll succeeds and up ≠ 0) or
  /// normal pool empty. The roll is made first, even when up is 0. An empty rate-up pool always
  /// leads to a normal draw.
  /// </summary>
  public NekoData.NekoID GatyaSelect() {
    if (!upFull) {
      if (ProbabilityCalclator.DetectFromPercent(up) && up != 0 || normalFull) {
        return GatyaUpNekoSelect();
      }
    }

    return GatyaNekoSelect();
  }

	public NekoData.NekoID GatyaNekoSelect() {
		float	  up;
		int		  maxNum = 0;
		int		  selectC = 0;

    // Counts are reloaded from SaveData before every draw, so saved values replace whatever the
    // dictionary held.
    CreatePersonalGatyaTable();

    for (int i = 0; i < gatyaNekoList.Count; i++) {
      maxNum += gatyaNekoDic[gatyaNekoList[i].nekoID];
		}

    // A box with no copies left, or with any normal cat at zero, is refilled. The refill can leave
    // this pool empty, which the next check handles.
    if (maxNum <= 0 || IsResetTable()) {
      InitializePersonalGatyaTable();
    }

    // 全員上限で空になったらUPから
    if (normalFull && !upFull) {
      return GatyaUpNekoSelect();
    }

    // The total is summed again because a refill may have changed the counts.
    maxNum = 0;

    for (int i = 0; i < gatyaNekoList.Count; i++) {
      maxNum += gatyaNekoDic[gatyaNekoList[i].nekoID];
    }
    
		Debug.Log("個人ガチャテーブル個数:" + maxNum);
		// The int form of Random.Range returns 0 to maxNum − 1. With counts [3, 1, 2], maxNum is
		// 6: num 0–2 picks the first cat, 3 the second, and 4–5 the third. If no entry matches,
		// selectC stays 0.
		int		  num = Random.Range(0, maxNum);
		Debug.Log(num + "番がでました");
		up = 0;

		for (int i = 0; i < gatyaNekoList.Count; ++i) {
			up += gatyaNekoDic[gatyaNekoList[i].nekoID];
			if (num < up) {
				Debug.Log(up + "％内です");
				selectC = i;
				break;
			}
		}

    NekoData w = NekoDataManager.instance.GetNekoData(gatyaNekoList[selectC].nekoID);
		// If the picked cat already has canUse set, the draw is repeated once with the same
		// weights. The second result stands whatever it is.
		if (w.canUse) {
      Debug.Log("ダブりなのでもう一度だけ抽選");
      Debug.Log("個人ガチャテーブル個数:" + maxNum);
      num = Random.Range(0, maxNum);
      Debug.Log(num + "番がでました");
      up = 0;

      for (int i = 0; i < gatyaNekoList.Count; ++i) {
        up += gatyaNekoDic[gatyaNekoList[i].nekoID];
        if (num < up) {
          Debug.Log(up + "％内です");
          selectC = i;
          break;
        }
      }
		}

    // Only the final pick loses a copy from the box.
    UpdatePersonalGatyaTable(gatyaNekoList[selectC].nekoID);

    return (gatyaNekoList[selectC].nekoID);
  }

	/// <summary>
	/// Mirror of GatyaNekoSelect for the rate-up pool. If the refill leaves this pool empty while
	/// the normal pool still has cats, it draws from the normal pool instead.
	/// </summary>
	public NekoData.NekoID GatyaUpNekoSelect() {
		float	  up;
		int		  maxNum = 0;
		int		  selectC = 0;

    CreatePersonalGatyaTable();

    for (int i = 0; i < gatyaUpNekoList.Count; i++) {
      maxNum += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
    }

    if (maxNum <= 0 || IsResetTable()) {
      InitializePersonalGatyaTable();
    }

    // 全員上限で空になったら通常から
    if (upFull && !normalFull) {
      return GatyaNekoSelect();
    }

    maxNum = 0;

    for (int i = 0; i < gatyaUpNekoList.Count; i++) {
      maxNum += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
    }

		Debug.Log("個人ガチャテーブル個数:" + maxNum);
		int		  num = Random.Range(0, maxNum);
		Debug.Log(num + "番がでました");
		up = 0;

		for (int i = 0; i < gatyaUpNekoList.Count; i++) {
			up += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
			if (num < up) {
				Debug.Log(up + "％内です");
				selectC = i;
				break;
			}
		}

    NekoData w = NekoDataManager.instance.GetNekoData(gatyaUpNekoList[selectC].nekoID);
    if (w.canUse) {
      Debug.Log("ダブりなのでもう一度だけ抽選");
      Debug.Log("個人ガチャテーブル個数:" + maxNum);
      num = Random.Range(0, maxNum);
      Debug.Log(num + "番がでました");
      up = 0;

      for(int i = 0; i < gatyaUpNekoList.Count; i++) {
        up += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
        if (num < up) {
          Debug.Log(up + "％内です");
          selectC = i;
          break;
        }
      }
    }

    UpdatePersonalUpGatyaTable(gatyaUpNekoList[selectC].nekoID);
    return (gatyaUpNekoList[selectC].nekoID);
	}

  /// <summary>
  /// The result is cached in isEventSeason for GetIsEventSeason, which returns false until this has
  /// been called.
  /// </summary>
  public bool CheckInEventSeason() {
    if (isEvent) {
      isEventSeason = true;
      return isEventSeason;
    }
    isEventSeason =  EventCheck.CheckInEventSeason(startYear, startMonth, startDay, startHour, endYear, endMonth, endDay, endHour);

    return isEventSeason;
  }

  public bool GetIsEventSeason() {
    return isEventSeason;
  }

  /// <summary>
  /// Writes the current counts of both pools without calling SaveData.Save. OnApplicationPause
  /// calls it on both pause and resume, since pauseStatus is not read.
  /// </summary>
  public void Save() {
    for (int i = 0; i < gatyaNekoList.Count; ++i) {
      SaveData.instance.Set(_saveKey + "neko" + gatyaNekoList[i].nekoID, gatyaNekoDic[gatyaNekoList[i].nekoID]);
    }

    for (int i = 0; i < gatyaUpNekoList.Count; ++i) {
      SaveData.instance.Set(_saveKey + "upneko" + gatyaUpNekoList[i].nekoID, gatyaUpNekoDic[gatyaUpNekoList[i].nekoID]);
    }
  }

  void OnApplicationQuit() {
    Save();
  }

  void OnApplicationPause(bool pauseStatus) {
    Save();
  }
}
