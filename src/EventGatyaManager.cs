/*
 * Builds the ordered list of gacha objects for this scene and answers questions about that list by
 * index. Init puts the event gacha first when its season is active. It then adds each child of
 * "GatyaList" whose GatyaData reports being in season, and adds the normal gacha only when the
 * event one is inactive. With the list built, it has GatyaButtonMaker lay out the banners and
 * GatyaListIconMaker build the page icons. A position in this list is the id that banners, boards
 * and icons pass back here.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventGatyaManager : MonoBehaviour {
  [SerializeField]
  private GameObject _eventGatya;
  public GameObject eventGatya {
    get {
      return _eventGatya;
    }
  }
  [SerializeField]
  private GameObject _normalGatya;
  public GameObject normalGatya {
    get {
      return _normalGatya;
    }
  }
  public bool eventFlag = false;

  public bool isSetUp = false;

  private List<GameObject> GatyaList;

  [SerializeField]
  private GatyaButtonMaker gatyaButtonMaker;

  private void Awake() {
    Init();
  }

  public void Init() {
    if (isSetUp) {
      return;
    }

    if(GatyaManager.instance != null) {
      GatyaManager.instance.prevention = false;
    }

    GatyaList = new List<GameObject>();

    // This must run before the list is filled, because eventFlag decides both the first and the
    // last entry. With the event in season the list is [event, in-season children…]; otherwise it
    // is [in-season children…, normal].
    CheckEventSeason();

    if (eventFlag) {
      GatyaList.Add(eventGatya);
    }

    //イベントでのガチャリストの追加
    Transform eventList = transform.Find("GatyaList");
    if(eventList != null) {
      for (int i = 0; i < eventList.childCount; i++) {
        GameObject w = eventList.GetChild(i).gameObject;
        if (w.GetComponent<GatyaData>().CheckInEventSeason()) {
          GatyaList.Add(w);
        }
      }
    }

    if (!eventFlag) {
      GatyaList.Add(normalGatya);
    }

    // The banner maker reads GatyaList through GetGatyaList, so it has to run after the list is
    // complete.
    gatyaButtonMaker.SetUp();

    FindObjectOfType<GatyaListIconMaker>().Initialize();
  }

  public bool CheckEventSeason() {
    if (_eventGatya == null) {
      eventFlag = false;
      return eventFlag;
    }
    GatyaData d = _eventGatya.GetComponent<GatyaData>();
    eventFlag = d.CheckInEventSeason();

    return eventFlag;
  }

  public List<GameObject> GetGatyaList() {
    return GatyaList;
  }
  /// <summary>
  /// id is a position from Init; an id outside the list throws ArgumentOutOfRangeException.
  /// </summary>
  public GameObject GetGatya(int id) {
    return GatyaList[id];
  }

  public bool CheckEventDetailBoard(int id) {
    GameObject w = GatyaList[id].GetComponent<GatyaData>().moreDetail;
    return w != null;
  }

  public void CreateMoreDetail(int id) {
    GameObject w = GatyaList[id].GetComponent<GatyaData>().moreDetail;
    if(w != null) {
      FindObjectOfType<BoardMaker>().CreateBoard(w);
    }
  }

  /// <summary>
  /// Has each listed gacha write its remaining counts; SaveData.Save is not called here.
  /// </summary>
  public void Save() {
    for(int i = 0; i < GatyaList.Count; i++) {
      GatyaList[i].GetComponent<GatyaData>().Save();
    }
  }
}
