/*
 * Handles the pause panel. Pausing shows this object, disables the stop button and puts the puzzle
 * into STOP; restarting reverses all three and returns to PLAY. Retiring drops any active mission
 * order before loading the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class PauseButton : MonoBehaviour
{
    [SerializeField]
    private GameObject stop;

    public void PushPauseButton()
    {
        stop.GetComponent<Button>().interactable = false;
        gameObject.SetActive(true);
        PuzzleManager.instance.ChangeStateStop();
    }

    public void PushReStartButton()
    {
        stop.GetComponent<Button>().interactable = true;
        gameObject.SetActive(false);
        PuzzleManager.instance.ReleaseStop();
    }

    public void PushRetire()
    {
        if (MissionOrderManager.instance.order)
        {
            MissionOrderManager.instance.DestroyOrder();
        }

        GameManager.instance.LoadScene("Main", 0.3f);
    }
}
