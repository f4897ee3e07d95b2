/*
 * One banner in the gacha row. It shows either the player's ticket count or a fixed price of 30,
 * and when pressed it opens the confirmation board for its list index.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatyaBanner : MonoBehaviour {

  private int _id;
  public int id {
    get {
      return _id;
    }
  }

  [SerializeField]
  private GatyaButton button;

  private int _price;
  public int price {
    get {
      return _price;
    }
  }

  [SerializeField]
  private GameObject ticket;
  [SerializeField]
  private Text ticketText;
  [SerializeField]
  private GameObject nekocan;
  [SerializeField]
  private Text priceText;

  [SerializeField]
  private Image titleImage;

  /// <summary>
  /// id is this banner's index in EventGatyaManager's list. The ticket display wins whenever at
  /// least one ticket is held; otherwise the price display is shown.
  /// </summary>
  public void SetUp(int id, Sprite banner, Sprite title) {
    _id = id;
    _price = 30;

    Image w = gameObject.GetComponent<Image>();
    if (PlayerDataManager.instance.gatyaTicketNum > 0) {
      ticket.SetActive(true);
      nekocan.SetActive(false);
      ticketText.text = PlayerDataManager.instance.gatyaTicketNum.ToString();
    } else {
      ticket.SetActive(false);
      nekocan.SetActive(true);
      priceText.text = "30";
    }

    w.sprite = banner;
    if(title != null) {
      titleImage.sprite = title;
    } else {
      titleImage.gameObject.SetActive(false);
    }
  }

  public void PushButton() {
    if (FadeManager.instance.isFading) {
      return;
    }

    // The board prefab is read from the GatyaButtonMaker on the parent, so the banner must stay a
    // direct child of that maker.
    GameObject g = FindObjectOfType<GatyaBoardMaker>().CreateBoard(transform.parent.GetComponent<GatyaButtonMaker>().gatyaBoard);
    g.GetComponent<GatyaBoard>().SetUp(_id, price);
  }
}
