/*
 * An animation callback that shows the scene's VestScoreBoard button.
 */
using UnityEngine;

public class VestScoreAnim : MonoBehaviour
{
    public void EndAnim()
    {
        FindObjectOfType<VestScoreBoard>().OnButton();
    }
}
