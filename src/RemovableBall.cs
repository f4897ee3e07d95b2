/*
 * Describes one pending removal group: indices into the ball manager's ball list, a delay before
 * removal, the group's ball ID and its kind. Each frame CountDown lowers the delay and makes the
 * member balls flash; once the delay has run out, flag turns true. CheckChain decides whether
 * another group can join this one. Copy duplicates a group with its checked mark cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemovableBall : MonoBehaviour
{
    public float delay;
    public bool flag;
    public bool checkFlag;
    /// <summary>
    /// Indices into the active manager's ballManagerList.
    /// </summary>
    public List<int> removableList = new List<int>();
    public int ballID;
    public KIND listKind;

    public enum KIND{NEKO, BUMB, SKILL, SKILLADDBUMB}

    public void Init(List<int> list, float delay,int ballID,KIND kind)
    {
        // The list is copied, so later changes to the caller's list do not alter this group; null
        // gives an empty group.
        if(list == null)removableList=new List<int>();
        else removableList = new List<int>(list);
        this.delay = delay;

        // Outside the tutorial, groups formed in READY get no delay and count as expired on their
        // first CountDown.
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END && PuzzleManager.instance.state == PuzzleManager.STATE.READY)
        {
            this.delay = 0.0f;
        }
        flag = false;
        this.ballID = ballID;
        listKind = kind;
    }

    /// <summary>
    /// With noDelete the countdown holds but the balls keep flashing. Otherwise flag is set on the
    /// first call after the delay reaches zero. For example, a 0.5 s delay at 0.1 s frames sets it
    /// on about the sixth call.
    /// </summary>
    public void CountDown(bool noDelete)
    {
        if (!noDelete)
        {
            if (delay <= 0.0f)
            {
                flag = true;
            }
            else
            {
                delay -= Time.deltaTime;
            }
        }

        //光る
        for (int i = 0; i < removableList.Count; ++i)
        {
            if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
            {
                TutorialBallManager.instance.ballManagerList[removableList[i]].GetComponent<Ball>().Flashing();
            }
            else
            {
                // Outside the tutorial in READY, no ball flashes, because this return leaves the
                // whole loop on its first pass.
                if(PuzzleManager.instance.state == PuzzleManager.STATE.READY) return;
                BallManager.instance.ballManagerList[removableList[i]].GetComponent<Ball>().Flashing();
            }
        }
    }

    public void Copy(RemovableBall removableBall)
    {
        removableList = new List<int>(removableBall.removableList);
        delay = removableBall.delay;
        flag = removableBall.flag;
        ballID = removableBall.ballID;
        listKind = removableBall.listKind;
        // checkFlag is cleared rather than copied, so the copy starts unchecked for a new chain
        // search.
        checkFlag = false;  
    }

    /// <summary>
    /// True when the other group is of kind NEKO, has the same ball ID, is not yet checked, and has
    /// a ball within maxDistance of one of this group's balls. Every pair is tried until the first
    /// match. Only the other group's kind is tested.
    /// </summary>
    public bool CheckChain(RemovableBall list,BallManager instance)
    {
        //ボールのタイプが、ボムだったら終了
        if(list.listKind != KIND.NEKO)
        {
            return false;
        }

        //IDが違ったら終了
        if (ballID != list.ballID)
        {
            return false;
        }

        //チェック済みなら終了
        if (list.checkFlag)
        {
            return false;
        }

        for (int i = 0; i < removableList.Count; ++i)
        {
            for (int j = 0; j < list.removableList.Count; ++j)
            {
                Ball baseBall = instance.ballManagerList[removableList[i]].GetComponent<Ball>();
                if (baseBall.CheckDistance(instance.ballManagerList[list.removableList[j]], instance.maxDistance))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same test, run against the tutorial ball manager's list and distance.
    /// </summary>
    public bool CheckChain(RemovableBall list, TutorialBallManager instance)
    {
        //ボールのタイプが、ボムだったら終了
        if (list.listKind != KIND.NEKO)
        {
            return false;
        }

        //IDが違ったら終了
        if (ballID != list.ballID)
        {
            return false;
        }

        //チェック済みなら終了
        if (list.checkFlag)
        {
            return false;
        }

        for (int i = 0; i < removableList.Count; ++i)
        {
            for (int j = 0; j < list.removableList.Count; ++j)
            {
                Ball baseBall = instance.ballManagerList[removableList[i]].GetComponent<Ball>();
                if (baseBall.CheckDistance(instance.ballManagerList[list.removableList[j]], instance.maxDistance))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
