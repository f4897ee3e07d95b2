/*
 * Page indicator for the banner row. It takes the page count from the banners GatyaButtonMaker
 * made, highlights the current page, and shows the detail button only when that gacha has a
 * moreDetail board.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatyaListIconMaker : ListIconMaker {
  [SerializeField]
  private GatyaButtonMaker buttonMaker;

  [SerializeField]
  private GameObject datailButton;

  public override void SetUp() {
    createdGameObject.Clear();
    // GatyaButtonMaker.SetUp must run first so that num is set. For example, 5 banners with
    // _drawNumGroup 1 give 5 pages and an offsetX of 2.
    imageNum = buttonMaker.num / _drawNumGroup;

    offsetX = ((float)imageNum - 1) / 2.0f;

    SetUpArrowButton();

    datailButton.SetActive(FindObjectOfType<EventGatyaManager>().CheckEventDetailBoard(_nowGroupNum));
  }

  public override void UpdateSprite() {
    for(int i = 0; i < createdGameObject.Count; i++) {
      Image w = createdGameObject[i].GetComponent<Image>();
      // The current page index is also used as the gacha index when calling EventGatyaManager.
      if(i == _nowGroupNum) {
        w.sprite = iconSpriteBlack;
      } else {
        w.sprite = iconSpriteWhite;
      }
    }

    datailButton.SetActive(FindObjectOfType<EventGatyaManager>().CheckEventDetailBoard(_nowGroupNum));
  }

  public void GatyaListBoardSetUp() {
    FindObjectOfType<GatyaListBoard>().SetUp(_nowGroupNum);
  }

  public void GatyaDetailBoardSetUp() {
    FindObjectOfType<EventGatyaManager>().CreateMoreDetail(_nowGroupNum);
  }
}
