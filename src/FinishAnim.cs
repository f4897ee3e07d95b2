/*
 * When OnAnimarionFinish runs, it hides this object and switches PuzzleManager to the LASTBONUS
 * state.
 */
using UnityEngine;

public class FinishAnim : MonoBehaviour {
	private void OnAnimarionFinish(){
        this.gameObject.SetActive (false);

        //ここにState変更
        PuzzleManager.instance.ChangeState (PuzzleManager.STATE.LASTBONUS);
	}
}
