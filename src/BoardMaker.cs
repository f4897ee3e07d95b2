using UnityEngine;

/// <summary>
/// Creates popup boards as its children and destroys them.
/// </summary>
public class BoardMaker : MonoBehaviour {
  public GameObject CreateBoard(GameObject boardPrefab) {
    throw new System.NotImplementedException();
  }

  public void DestroyAllBoard() {
    throw new System.NotImplementedException();
  }
}
