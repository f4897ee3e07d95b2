using UnityEngine;

/// <summary>
/// One present: its kind, amount, cat or item, date and reason.
/// </summary>
public class PresentData : MonoBehaviour
{
    public enum Kind
    {
        FISH,
        NEKOCAN,
        HEART,
        NEKO,
        ITEM,
        GATYA,
        NEKOEXP,
    }

    public enum Reason
    {
        REASON_MISSION,
    }

    public Kind kind;
    public int presentNum;
    public NekoData.NekoID nekoID;
    public ItemDataManager.KIND itemID;
    public System.DateTime presentDate;
    public Reason reason;
}
