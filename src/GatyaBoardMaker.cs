/*
 * Passes a board prefab and this transform to CreateObject.CreateGameObject and returns the
 * result.
 */
using UnityEngine;

public class GatyaBoardMaker : MonoBehaviour {
  public GameObject CreateBoard(GameObject obj) {
    return CreateObject.CreateGameObject(obj, transform);
  }
}
