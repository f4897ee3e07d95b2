/*
 * Confirmation dialog for one draw. It stores which gacha id to draw and whether to pay with a
 * ticket or with cans, then on Yes calls GatyaManager.Product and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatyaBoard : MonoBehaviour {
	public enum Kind {
		NEKOCAN,
		TICKET
	};

	[SerializeField]
	private Kind kind;
	private int id;

	[SerializeField]
	private Text price;
	[SerializeField]
	private GameObject ticketObj;
	[SerializeField]
	private GameObject nekocanObj;

	private bool prevention = false;

  /// <summary>
  /// The payment kind is fixed from the ticket count when the board is set up, not when Yes is
  /// pressed.
  /// </summary>
  public void SetUp(int index, int price) {
	  id = index;
	  this.price.text = "ねこ缶" + price + "個で";
    if (PlayerDataManager.instance.gatyaTicketNum > 0) {
      kind = Kind.TICKET;
      ticketObj.SetActive(true);
      nekocanObj.SetActive(false);
    } else {
      kind = Kind.NEKOCAN;
      ticketObj.SetActive(false);
      nekocanObj.SetActive(true);
    }
  }

  public void PushYes() {
    if (prevention) {
      return;
    }
    FindObjectOfType<GatyaManager>().Product(id, kind);

    // Blocks a second Product call if Yes fires again before Destroy takes effect at the end of
    // the frame.
    prevention = true;
    Destroy(gameObject);
  }

  public void PushNo() {
    Destroy(gameObject);
  }
}
