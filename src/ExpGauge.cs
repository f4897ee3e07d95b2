using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Experience bar of the leader cat on the result screen.
/// </summary>
public class ExpGauge : MonoBehaviour
{
    [SerializeField]
    private Image gauge;    //経験値のバー（fillAmountで長さを出す）

    //今のレベルの中での経験値の割合で描き直す
    public void SetUp(NekoData neko)
    {
        float length = (float)(neko.exp - neko.GetNekoExpMax()) / (float)(neko.GetNekoNextExpMax() - neko.GetNekoExpMax());
        SetLength(length);
    }

    public void SetLength(float length)
    {
        gauge.fillAmount = length;
    }
}
