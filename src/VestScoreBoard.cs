/*
 * Holds a button that OnButton activates when VestScoreAnim's animation ends.
 */
using UnityEngine;

public class VestScoreBoard : MonoBehaviour
{
    [SerializeField]
    private GameObject button;

    public void OnButton()
    {
        button.SetActive(true);
    }
}
