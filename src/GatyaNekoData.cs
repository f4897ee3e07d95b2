/*
 * Marks a child object as one cat entry in a gacha pool through its serialized NekoID.
 */
using UnityEngine;

public class GatyaNekoData : MonoBehaviour
{
  [SerializeField]
  private NekoData.NekoID _nekoID;

  public NekoData.NekoID nekoID {
    get {
      return _nekoID;
    }
  }
}
