using UnityEngine;

/// <summary>
/// Base of the button makers: creates one button from a template, spaced betweenX apart.
/// </summary>
public class ButtonMaker : MonoBehaviour {
  [SerializeField]
  protected float betweenX;

  // テンプレートからボタンを一つ作る
  protected UnityEngine.Object ButtonMake(GameObject baseObj, Vector3 position) {
    return Instantiate(baseObj, position, Quaternion.identity);
  }
}
