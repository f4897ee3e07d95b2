/*
 * Lifts the curtain on the tutorial puzzle manager until the tutorial has ended, otherwise on the
 * normal one, then calls LeaderSkillManager.OnEffectFinish.
 */
using UnityEngine;

public class LeaderSkillEnd : MonoBehaviour {

    public void EndSkill()
    {
        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialPuzzleManager.instance.DisableCurtain();
        }
        else
        {
            PuzzleManager.instance.DisableCurtain();
        }
        LeaderSkillManager.instance.OnEffectFinish();
    }
}
