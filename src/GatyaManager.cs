using UnityEngine;

/// <summary>
/// Runs a draw: id is the banner index, kind the payment.
/// </summary>
public class GatyaManager : MonoBehaviour {
  private static GatyaManager _instance;
  public static GatyaManager instance {
    get {
      return _instance;
    }
  }

  //連打防止
  public bool prevention;

  // ねこ缶でのガチャの値段
  private const int price = 30;

  void Awake() {
    _instance = this;
  }

  // メイン画面へ戻る
  public void PushBackButton() {
    GameManager.instance.LoadScene("Main", 0.3f);
  }

  public void Save() {
    EventGatyaManager e = FindObjectOfType<EventGatyaManager>();
    if (e != null) {
      e.Save();
    }
  }

  /// <summary>
  /// Takes the payment first and does nothing when it is short. The draw stays blocked until
  /// GatyaOpenManager has shown the cat.
  /// </summary>
  public void Product(int id, GatyaBoard.Kind kind) {
    if (prevention) {
      return;
    }

    // 支払い
    if (kind == GatyaBoard.Kind.TICKET) {
      if (PlayerDataManager.instance.gatyaTicketNum <= 0) {
        return;
      }
      PlayerDataManager.instance.AddGatyaTicket(-1);
    } else {
      if (!PurchasableCurrencyManager.instance.IsNekocanEnough(price)) {
        return;
      }
      PurchasableCurrencyManager.instance.AddCurrency(-price);
    }
    prevention = true;

    GatyaData data = FindObjectOfType<EventGatyaManager>().GetGatya(id).GetComponent<GatyaData>();
    NekoData.NekoID nekoID = data.GatyaSelect();

    // 新しいねこは解放、仲間ならスキルレベルアップ
    bool isNew = NekoDataManager.instance.UnLockNeko(nekoID);
    if (!isNew) {
      NekoDataManager.instance.GetNeko(nekoID, 1);
    }

    FindObjectOfType<GatyaOpenManager>().Open(nekoID, isNew);
  }
}
