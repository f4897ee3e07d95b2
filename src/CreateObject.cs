using UnityEngine;

/// <summary>
/// Instantiates a prefab under a parent and returns the copy.
/// </summary>
public static class CreateObject {
  /// <summary>
  /// The copy keeps the prefab's local position and scale under the parent.
  /// </summary>
  public static GameObject CreateGameObject(GameObject original, Transform parent) {
    return Object.Instantiate(original, parent);
  }
}
