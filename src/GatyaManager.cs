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

  void Awake() {
    _instance = this;
  }

  public void Save() {
    throw new System.NotImplementedException();
  }

  public void Product(int id, GatyaBoard.Kind kind) {
    throw new System.NotImplementedException();
  }
}
