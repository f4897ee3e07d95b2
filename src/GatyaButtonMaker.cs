/*
 * Creates one banner per entry in EventGatyaManager's list and places the banners in a single
 * horizontal row. It also records how many were made in num, which GatyaListIconMaker reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GatyaButtonMaker : ButtonMaker {

  private bool isSetUp = false;

  [SerializeField]
  public GameObject gatyaBoard;

  [SerializeField]
  public GameObject gatyaBoardTicket;

  [SerializeField]
  private int rowCount;
  [SerializeField]
  private int drawOneBlock;

  [SerializeField]
  private GameObject baseObj;

  private EventGatyaManager eventGatyaManager;

  public int num = 0;

  public void SetUp() {
    if (isSetUp) {
      return;
    }

    eventGatyaManager = FindObjectOfType<EventGatyaManager>();
    List<GameObject> gatyaList = eventGatyaManager.GetGatyaList();
    float betweenX = 0;
    float betweenY = 0;
    int yokoNum = 0;

    // Banner i gets x = betweenX × i and y = 0. For example, with betweenX 600, three gachas land
    // at x = 0, 600 and 1200.
    for (int i = 0; i < gatyaList.Count; i++) {
      GatyaData gatyaData = gatyaList[i].GetComponent<GatyaData>();
      GameObject w = (GameObject)ButtonMake(baseObj, transform.position);
      w.transform.SetParent(transform, false);
      betweenX = this.betweenX * yokoNum;

      RectTransform rt = w.GetComponent<RectTransform>();
      rt.localPosition = new Vector2(betweenX, betweenY);
      rt.localScale = new Vector3(1, 1, 1);

      GatyaBanner b = w.GetComponent<GatyaBanner>();

      // i becomes the banner id, matching the index used by GetGatya and by the page icons.
      b.SetUp(i, gatyaData.bannerImage, gatyaData.titleImage);

      yokoNum++;
      // After the loop, num equals gatyaList.Count.
      num = yokoNum;
    }
    isSetUp = true;
  }
}
