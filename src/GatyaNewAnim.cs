/*
 * End calls SearchNekoNewAnimEnd on the first GatyaOpenManager found, so one must exist in the
 * scene.
 */
using UnityEngine;

public class GatyaNewAnim : MonoBehaviour
{
    public void End() {
        FindObjectOfType<GatyaOpenManager>().SearchNekoNewAnimEnd();
    }
}
