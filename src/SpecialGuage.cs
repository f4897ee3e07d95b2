/*
 * Draws the leader skill gauge as a filled image. Its fill is the erase counter divided by the
 * leader's erase threshold, read from the tutorial or the regular ball manager. E.g. 15 erased
 * against a threshold of 20 fills 0.75 with the charging sprite, while 25 is clamped to 1 and
 * switches to the full sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialGuage : MonoBehaviour
{
    /// <summary>
    /// These values index image, so the charging sprite must come first and the full one second.
    /// </summary>
    public enum KIND{CHARGE,FULL};
    
    [SerializeField]
    private Sprite[] image;

    private float length;
    

    public void SetBarLength()
    {
        NekoData data;

        if (GameManager.instance.tutorialState != GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            TutorialBallManager instance = TutorialBallManager.instance;
            data = instance.leader;
            length = (float)instance.skill / (float)data.GetComponent<NekoSkill>().GetEraseNum();
        }
        else
        {
            BallManager instance = BallManager.instance;
            data = instance.leader;
            length = (float)instance.skill / (float)data.GetComponent<NekoSkill>().GetEraseNum();
        }
        
        Image selfImage = gameObject.GetComponent<Image>();

        if (length >= 1.0f)
        {
            length = 1.0f;
            selfImage.sprite = image[(int)KIND.FULL];
        }
        else
        {
            selfImage.sprite = image[(int)KIND.CHARGE];
        }

        selfImage.fillAmount = length;
    }
}
