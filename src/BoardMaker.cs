using UnityEngine;

/// <summary>
/// Creates popup boards as its children and destroys them.
/// </summary>
public class BoardMaker : MonoBehaviour {
  public GameObject CreateBoard(GameObject boardPrefab) {
    return CreateObject.CreateGameObject(boardPrefab, transform);
  }

  public void DestroyAllBoard() {
    for (int i = transform.childCount - 1; 0 <= i; i--) {
      Transform child = transform.GetChild(i);
      // Detached first, so childCount drops at once and the main balls move again this frame.
      child.parent = null;
      Destroy(child.gameObject);
    }
  }
}
