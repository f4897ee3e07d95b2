/*
 * Forwards GameEnd to PuzzleManager.PuzzleFinish, ending the puzzle.
 */
using UnityEngine;

public class LogoSwipEffect : MonoBehaviour {

    public void GameEnd()
    {
        PuzzleManager.instance.PuzzleFinish();
    }
}
