/*
 * Tells the result board that the stamp effect has ended.
 */
using UnityEngine;

public class MissionResultStamp : MonoBehaviour
{
    public void End()
    {
        FindObjectOfType<MissionResultInfoBoard>().ResultEffectEnd();
    }
}
