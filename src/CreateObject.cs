using UnityEngine;

/// <summary>
/// Instantiates a prefab under a parent and returns the copy.
/// </summary>
public static class CreateObject {
  public static GameObject CreateGameObject(GameObject original, Transform parent) {
    throw new System.NotImplementedException();
  }
}
