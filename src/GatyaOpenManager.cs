using UnityEngine;

/// <summary>
/// Opening sequence of a draw.
/// </summary>
public class GatyaOpenManager : MonoBehaviour {
  public void SearchNekoNewAnimEnd() {
    throw new System.NotImplementedException();
  }
}
