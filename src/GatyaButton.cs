/*
 * Passes a click to the GatyaBanner on its parent, so it must sit directly under one.
 */
using UnityEngine;

public class GatyaButton : MonoBehaviour
{
  public void PushButton() {
    transform.parent.GetComponent<GatyaBanner>().PushButton();
  }
}
