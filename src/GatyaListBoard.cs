/*
 * Fills a scrolling panel with one gacha's cat names, laid out in a grid numX columns wide. Names
 * left from an earlier call are removed first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatyaListBoard : MonoBehaviour {
  [SerializeField]
  private GameObject nameHead;
  [SerializeField]
  private GameObject nameBase;

  [SerializeField]
  private int numX;
  [SerializeField]
  private float betweenX;
  [SerializeField]
  private float betweenY;
  [SerializeField]
  private float offsetX;

  [SerializeField]
  private Scrollbar scroll;

  public void SetUp(int id) {
    EventGatyaManager te = FindObjectOfType<EventGatyaManager>();
    GatyaData d = te.GetGatya(id).GetComponent<GatyaData>();

    scroll.value = 1;

    float betweenX = 0;
    float betweenY = 0;

    //子オブジェクトを削除
    Transform nameHeadT = nameHead.transform;
    // Children are removed back to front, so removing one does not shift the indexes still to be
    // visited. Each is detached before Destroy, so it leaves the hierarchy immediately rather than
    // at the end of the frame.
    for (int i = nameHeadT.childCount - 1; 0 <= i; i--) {
      Transform child = nameHeadT.GetChild(i);
      child.parent = null;
      Destroy(child.gameObject);
    }

    for (int i = 0; i < d.nameList.Length; i++) {
      // The template's text is set before cloning, so each copy carries its own name.
      nameBase.GetComponent<Text>().text = d.nameList[i];
      GameObject w = CreateObject.CreateGameObject(nameBase, nameHead.transform);

      RectTransform rt = w.GetComponent<RectTransform>();
      // Integer division gives the row. For example, with numX 3 and i 4, the name sits in column
      // 1, row 1: x = betweenX + offsetX and y = betweenY.
      betweenX = i % numX * this.betweenX + this.offsetX;
      betweenY = i / numX * this.betweenY;
      rt.localPosition = new Vector2(betweenX, betweenY);
      rt.localScale = new Vector3(1, 1, 1);
    }
  }
}
