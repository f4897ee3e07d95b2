using UnityEngine;

/// <summary>
/// Holds one effect template per EffectID.
/// </summary>
public class EffectManager : MonoBehaviour
{
    private static EffectManager _instance;
    public static EffectManager instance { get { return _instance; } }

    public enum EffectID
    {
        BUMBSHERE,
        HORIZONTAL,
        VIRTICAL,
        BUMB,
        LEADEREFFECT,
        SKILLGAUGEMAX,
        LEADERSKILL1,
        LEADERSKILL2,
        LEADERSKILL3,
        LEADERSKILL4,
        LEADERSKILL5,
        LEADERSKILL6,
        LEADERSKILL7,
        LEADERSKILL8,
        LEADERSKILL9,
        LEADERSKILL10,
        LEADERSKILL11,
        LEADERSKILL12,
        LEADERSKILL13,
        LEADERSKILL14,
        LEADERSKILL15,
        LEADERSKILL16,
        LEADERSKILL17,
        LEADERSKILL18,
        LEADERSKILL19,
        LEADERSKILL20,
        LEADERSKILL21,
        LEADERSKILL22,
        LEADERSKILL23,
        LVUPKIRAKIRA,
    }

    private void Awake()
    {
        _instance = this;
    }

    public GameObject GetEffect(EffectID id)
    {
        throw new System.NotImplementedException();
    }
}
