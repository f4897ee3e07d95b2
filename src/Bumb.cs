/*
 * Turns a special piece into a removal group when it fires. Action reads the piece's Ball, picks a
 * selection rule from its ballID, and hands the chosen pieces to the active board manager. Each
 * rule flags the bumb and the qualifying pieces with removableFlag, dims them, and stores their
 * list indices in one RemovableBall pushed onto the manager's removableBallList. The normal game
 * goes through BallManager and the tutorial through TutorialBallManager, chosen by GameManager's
 * tutorialState, and a RAINBOW matches pieces by the name given to SetTradeBallName.
 */
using UnityEngine;

public class Bumb : MonoBehaviour {
    //⇒ぴーすの情報もともと入ってる
    Ball ball;

    //仕様上バンブ以上が来たらおかしい
    public enum Kind {
        SPHERE,
        HORIZONTAL,
        VIRTICAL,
        TIME,
        RAINBOW,
        ALL,
    }

    //⇒トレードショベ関連
    private string tradeBallName = string.Empty;

	// Use this for initialization
	void Awake () {
        // Caches the Ball on the same object; Action and every Ignition method read its actFlag,
        // ballID and removableFlag through this field.
        ball = gameObject.GetComponent<Ball> ();
	}

	public void Action(){
        // actFlag gates firing, and Action clears it after the switch, so a bumb fires at most
        // once until the flag is set again.
        if (ball.actFlag == false) {
			return;
		}

        // ballID is cast straight to Kind, so an ID of ALL or beyond matches no case: no effect or
        // group is made, yet the flag is still cleared and the use is still counted below.
        switch ((Bumb.Kind)gameObject.GetComponent<Ball>().ballID) {
			case Bumb.Kind.SPHERE: 
				// The effect spawns at the bumb's position before any piece is collected; SPHERE,
				// HORIZONTAL and VIRTICAL have their own effect IDs while TIME and RAINBOW share
				// BUMB.
				FindObjectOfType<PuzzleEffectMaker> ().AddEffect (EffectManager.EffectID.BUMBSHERE, this.transform.position);
                // Any tutorial state other than TUTORIAL_END routes to the tutorial variant of
                // each rule.
                if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END) {
                    IgnitionBumb0Tutorial ();
                }
                else {
                    IgnitionBumb0 ();
                }
				break;
            case Bumb.Kind.HORIZONTAL:
                FindObjectOfType<PuzzleEffectMaker> ().AddEffect (EffectManager.EffectID.HORIZONTAL, this.transform.position);
                if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END) {
                    IgnitionBumb1Tutorial ();
                }
                else {
                    IgnitionBumb1 ();
                }
                break;
            case Bumb.Kind.VIRTICAL:
                FindObjectOfType<PuzzleEffectMaker> ().AddEffect (EffectManager.EffectID.VIRTICAL, this.transform.position);
                if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END) {
                    IgnitionBumb2Tutorial ();
                }
                else {
                    IgnitionBumb2 ();
                }
                break;
            case Bumb.Kind.TIME:
                FindObjectOfType<PuzzleEffectMaker> ().AddEffect (EffectManager.EffectID.BUMB, this.transform.position);
                if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END) {
                    IgnitionBumb3Tutorial ();
                }
                else {
                    IgnitionBumb3 ();
                }
                break;
            case Bumb.Kind.RAINBOW:
                FindObjectOfType<PuzzleEffectMaker> ().AddEffect (EffectManager.EffectID.BUMB, this.transform.position);
                if(GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END) {
                    IgnitionBumb4Tutorial ();
                }
                else {
                    IgnitionBumb4 ();
                }
                break;
            }
        ball.SetActFlag (false);

        // Use is recorded every time in the tutorial, but in the normal game only once
        // PuzzleManager's state is past TRADETIMING, which relies on the declaration order of that
        // enum.
        if ( GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END ) {
            PuzzleDataManager.instance.AddUseBumbNum( ( Bumb.Kind )ball.ballID );
        }
        else {
            if ( PuzzleManager.instance.state > PuzzleManager.STATE.TRADETIMING ) {
                PuzzleDataManager.instance.AddUseBumbNum( ( Bumb.Kind )ball.ballID );
            }
        }
    }

    /// <summary>
    /// SPHERE: collects every active, not yet flagged, non-bumb piece whose centre lies within 1.2
    /// world units of this one; a neighbour 0.9 away is taken and one 1.3 away is not.
    /// </summary>
    void IgnitionBumb0(){
        //消えたピースを一つのバンブの効果として合算して情報をリザルトへ
        BallManager ballManager = BallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        // The group starts empty; ballID and KIND.BUMB mark it as coming from this bumb, and null
        // and 0.2f are passed through to RemovableBall as they are.
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        ballManager.ChangeColor(gameObject, 0.5f);
        for (int i = 0; i < ballManager.ballManagerList.Count; i++)
        {
            // The bumb adds its own index and flags itself before any filter runs, so it is always
            // in its own group even though bumbs are otherwise skipped.
            if (gameObject == ballManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }
            // Inactive pieces are skipped, so objects still in the list but switched off are never
            // collected.
            if (!(ballManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            // Pieces already flagged by another group are left out, so these loops never put one
            // index into two groups.
            if (ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            // Other bumbs are never added to this group, whatever their distance.
            if (ballManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            // Vector2.Distance drops z, so only the 2D board position counts.
            float dis = Vector2.Distance(transform.position, ballManager.ballManagerList[i].transform.position);
            if (dis < 1.2)
            {
                ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                ballManager.ChangeColor(ballManager.ballManagerList[i], 0.5f);
                // removableList stores positions in ballManagerList, not object references, so the
                // group only points at the right pieces while that list keeps its order.
                removableBall.removableList.Add(i);
            }
        }
        // The group is pushed even when the bumb itself is its only member.
        ballManager.removableBallList.Add(removableBall);
    }

    /// <summary>
    /// HORIZONTAL: takes a whole row band, that is every eligible piece whose y differs from the
    /// bumb's by less than its collider diameter, at any x.
    /// </summary>
    void IgnitionBumb1()
    {
        BallManager ballManager = BallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        ballManager.ChangeColor(gameObject, 0.5f);
        for (int i = 0; i < ballManager.ballManagerList.Count; i++)
        {
            if (gameObject == ballManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }

            if (!(ballManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (ballManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            float heightDis = gameObject.transform.position.y - ballManager.ballManagerList[i].gameObject.transform.position.y;
            // The diameter comes from this bumb's own CircleCollider2D, not from the piece being
            // tested.
            float diameter = gameObject.GetComponent<CircleCollider2D>().radius * 2;
            // Comparing squares avoids Abs: with radius 0.5 the diameter is 1, so a piece 0.8
            // below (0.64 < 1) is taken and one 1.1 below (1.21) is not.
            if (heightDis * heightDis < diameter * diameter)
            {
                ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                ballManager.ChangeColor(ballManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        ballManager.removableBallList.Add(removableBall);
    }

    /// <summary>
    /// VIRTICAL: the column counterpart of HORIZONTAL, testing the x difference against the
    /// collider diameter instead of y.
    /// </summary>
    void IgnitionBumb2()
    {
        BallManager ballManager = BallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        ballManager.ChangeColor(gameObject, 0.5f);
        for (int i = 0; i < ballManager.ballManagerList.Count; i++)
        {
            if (gameObject == ballManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }

            if (!(ballManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (ballManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            float widthDis = gameObject.transform.position.x - ballManager.ballManagerList[i].gameObject.transform.position.x;
            float diameter = gameObject.GetComponent<CircleCollider2D>().radius * 2;
            if (widthDis * widthDis < diameter * diameter)
            {
                ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                ballManager.ChangeColor(ballManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        ballManager.removableBallList.Add(removableBall);
    }

    //TIME
    void IgnitionBumb3()
    {
        // TIME: uses the same 1.2-unit radius as SPHERE, then stops the countdown through
        // TimerCount after the group is pushed.
        BallManager ballManager = BallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        ballManager.ChangeColor(gameObject, 0.5f);
        for (int i = 0; i < ballManager.ballManagerList.Count; i++)
        {
            if (gameObject == ballManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }

            if (!(ballManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (ballManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            float dis = Vector2.Distance(transform.position, ballManager.ballManagerList[i].transform.position);
            if (dis < 1.2)
            {
                ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                ballManager.ChangeColor(ballManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        ballManager.removableBallList.Add(removableBall);
        //時間を止める
        TimerCount.instance.SetStop();
    }
    //RAINBOW
    void IgnitionBumb4()
    {
        // RAINBOW: no distance test; every eligible piece whose GameObject name equals
        // tradeBallName joins the group, wherever it sits on the board.
        BallManager ballManager = BallManager.instance;
        RemovableBall removableBall = new RemovableBall();

        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        ballManager.ChangeColor(gameObject, 0.5f);
        for (int i = 0; i < ballManager.ballManagerList.Count; i++)
        {
            if (gameObject == ballManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }

            if (!(ballManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (ballManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }

            // Plain string equality on GameObject.name, so only pieces named exactly as passed to
            // SetTradeBallName match.
            if (tradeBallName == ballManager.ballManagerList[i].name)
            {
                ballManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                ballManager.ChangeColor(ballManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        ballManager.removableBallList.Add(removableBall);
    }
    /// <summary>
    /// Tutorial SPHERE: the same 1.2-unit rule, but it scans TutorialBallManager's list, dims with
    /// ChangeColorAlpha and pushes onto that manager's removableBallList.
    /// </summary>
    void IgnitionBumb0Tutorial()
    {
        TutorialBallManager tutorialBallManager = TutorialBallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        tutorialBallManager.ChangeColorAlpha(gameObject, 0.5f);
        for (int i = 0; i < tutorialBallManager.ballManagerList.Count; i++)
        {
            if (gameObject == tutorialBallManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }
            if (!(tutorialBallManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            float dis = Vector2.Distance(transform.position, tutorialBallManager.ballManagerList[i].transform.position);
            if (dis < 1.2)
            {
                tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                tutorialBallManager.ChangeColorAlpha(tutorialBallManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        tutorialBallManager.removableBallList.Add(removableBall);
    }
    /// <summary>
    /// Tutorial HORIZONTAL: the same row-band test as the normal game, applied to
    /// TutorialBallManager's pieces.
    /// </summary>
    void IgnitionBumb1Tutorial()
    {
        TutorialBallManager tutorialBallManager = TutorialBallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        tutorialBallManager.ChangeColorAlpha(gameObject, 0.5f);
        for (int i = 0; i < tutorialBallManager.ballManagerList.Count; i++)
        {
            if (gameObject == tutorialBallManager.ballManagerList[i].gameObject)
            {
                removableBall.removableList.Add(i);
                ball.removableFlag = true;
                continue;
            }
            if (!(tutorialBallManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            float heightDis = gameObject.transform.position.y - tutorialBallManager.ballManagerList[i].gameObject.transform.position.y;
            float diameter = gameObject.GetComponent<CircleCollider2D>().radius * 2;
            if (heightDis * heightDis < diameter * diameter)
            {
                tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                tutorialBallManager.ChangeColorAlpha(tutorialBallManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        tutorialBallManager.removableBallList.Add(removableBall);
    }
    /// <summary>
    /// Tutorial VIRTICAL: the same column-band test as the normal game, applied to
    /// TutorialBallManager's pieces.
    /// </summary>
    void IgnitionBumb2Tutorial()
    {
        TutorialBallManager tutorialBallManager = TutorialBallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        tutorialBallManager.ChangeColorAlpha(gameObject, 0.5f);
        for (int i = 0; i < tutorialBallManager.ballManagerList.Count; i++)
        {
            if (gameObject == tutorialBallManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }
            if (!(tutorialBallManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }
            float widthDis = gameObject.transform.position.x - tutorialBallManager.ballManagerList[i].gameObject.transform.position.x;
            float diameter = gameObject.GetComponent<CircleCollider2D>().radius * 2;
            if (widthDis * widthDis < diameter * diameter)
            {
                tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                tutorialBallManager.ChangeColorAlpha(tutorialBallManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        tutorialBallManager.removableBallList.Add(removableBall);
    }
    /// <summary>
    /// Tutorial TIME differs from the normal one: it stops the timer first, and its group holds
    /// only the bumb itself with no neighbours.
    /// </summary>
    void IgnitionBumb3Tutorial()
    {
        TimerCount.instance.SetStop();
        TutorialBallManager tutorialBallManager = TutorialBallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        tutorialBallManager.ChangeColorAlpha(gameObject, 0.5f);
        for (int i = 0; i < tutorialBallManager.ballManagerList.Count; i++)
        {
            if(gameObject == tutorialBallManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                // break rather than continue, because this loop only looks for the bumb's own
                // index and collects nothing else.
                break;
            }
        }
        tutorialBallManager.removableBallList.Add(removableBall);
    }

    /// <summary>
    /// Tutorial RAINBOW: the same name match against tradeBallName, applied to
    /// TutorialBallManager's pieces.
    /// </summary>
    void IgnitionBumb4Tutorial()
    {
        TutorialBallManager tutorialBallManager = TutorialBallManager.instance;
        RemovableBall removableBall = new RemovableBall();
        removableBall.Init(null, 0.2f, ball.ballID, RemovableBall.KIND.BUMB);

        tutorialBallManager.ChangeColorAlpha(gameObject, 0.5f);
        for (int i = 0; i < tutorialBallManager.ballManagerList.Count; i++)
        {
            if (gameObject == tutorialBallManager.ballManagerList[i].gameObject)
            {
                ball.removableFlag = true;
                removableBall.removableList.Add(i);
                continue;
            }

            if (!(tutorialBallManager.ballManagerList[i].activeSelf))
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag)
            {
                continue;
            }
            if (tutorialBallManager.ballManagerList[i].gameObject.GetComponent<Ball>().ballKind == Ball.KIND.BUMB)
            {
                continue;
            }

            if (tradeBallName == tutorialBallManager.ballManagerList[i].name)
            {
                tutorialBallManager.ballManagerList[i].GetComponent<Ball>().removableFlag = true;
                tutorialBallManager.ChangeColorAlpha(tutorialBallManager.ballManagerList[i], 0.5f);
                removableBall.removableList.Add(i);
            }
        }
        tutorialBallManager.removableBallList.Add(removableBall);
    }

    //⇒トレードショベ擬似
    public void SetTradeBallName(string ballName) {
        // A RAINBOW firing uses whatever name was set here last, so this has to run before Action
        // for the match to pick the intended pieces.
        tradeBallName = ballName;
    }

}
