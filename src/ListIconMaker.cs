/*
 * Builds a centred row of page-indicator icons under this object and tracks which page is current.
 * Initialize runs SetUp, which subclasses override to set imageNum, offsetX and the arrow buttons,
 * then Create, which makes one Image per page with the current one black. The two scroll methods
 * step the page within 0 to imageNum - 1 and recolour, while Update keeps the next and back
 * buttons in step every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ListIconMaker : MonoBehaviour
{
    [SerializeField]
    protected int _rowCount;
    public int rowCount { get { return _rowCount; } }

    [SerializeField]
    protected int _drawNumGroup = 6;
    public int DrawNumGroup { get { return _drawNumGroup; } }

    [SerializeField]
    protected Sprite iconSpriteWhite;
    [SerializeField]
    protected Sprite iconSpriteBlack;

    [SerializeField]
    protected Transform _arrowButtonParent;

    /// <summary>
    /// Number of pages and icons; the base SetUp leaves it at 0, so Create builds nothing unless a
    /// subclass sets it.
    /// </summary>
    protected int imageNum;

    protected int _nowGroupNum;
    public int nowGroupNum { get { return _nowGroupNum; } set { _nowGroupNum = value; } }
    public float betweenX = 10;
    [SerializeField]
    private int sizeWidth = 20;
    [SerializeField]
    private int sizeHeight = 20;
    protected float offsetX;

    protected List<GameObject> createdGameObject = new List<GameObject>();

    [SerializeField]
    public GameObject backButton;
    [SerializeField]
    public GameObject nextButton;
    
    /// <summary>
    /// SetUp must come first, because Create reads imageNum and offsetX, which only SetUp fills in.
    /// </summary>
    public void Initialize()
    {
        SetUp();
        Create();
    }

    public virtual void SetUp()
    {
    }

    public void Create()
    {
        for (int i = 0; i < imageNum; i++)
        {
            GameObject create = new GameObject("ListIcon(" + i + ")");
            Image image = create.AddComponent<Image>();

            // imageの親を自身に設定し、相対的な位置とスケールを指定する
            create.transform.SetParent(this.transform);
            RectTransform rectTransform = create.GetComponent<RectTransform>();
            // i % imageNum is just i here, since i < imageNum. With 3 icons, offsetX 1 and
            // betweenX 10, the x positions are -10, 0 and 10.
            rectTransform.localPosition = new Vector2(betweenX * ((i % imageNum) - offsetX), 0);
            rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            rectTransform.sizeDelta = new Vector2(sizeWidth, sizeHeight);

            if(i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }

            createdGameObject.Add(create);
        }
    }

    /// <summary>
    /// Destroy(GameObject) below resolves to UnityEngine.Object.Destroy, not to this parameterless
    /// method; the list is then emptied so UpdateSprite skips removed icons.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Destroy(createdGameObject[i]);
        }
        createdGameObject.Clear();
    }

    /// <summary>
    /// Despite its name it moves: if a next page exists it advances, recolours and returns true.
    /// With imageNum 3 and page 2, the test 3 &lt; 3 fails and nothing changes.
    /// </summary>
    public bool CheckCanScrollNext()
    {
        if (_nowGroupNum + 1 < imageNum)
        {
            _nowGroupNum++;
            UpdateSprite();
            return true;
        }

        return false;
    }

    public bool CheckCanScrollBack()
    {
        if (0 <= _nowGroupNum - 1)
        {
            _nowGroupNum--;
            UpdateSprite();
            return true;
        }

        return false;
    }

    public virtual void UpdateSprite()
    {
        for (int i = 0; i < createdGameObject.Count; i++)
        {
            Image image = createdGameObject[i].GetComponent<Image>();
            if (i == _nowGroupNum)
            {
                image.sprite = iconSpriteBlack;
            }
            else
            {
                image.sprite = iconSpriteWhite;
            }
        }
    }

    /// <summary>
    /// A single page hides every child of _arrowButtonParent; otherwise all are shown, and
    /// CheckArrowButton then hides whichever arrow would leave the range.
    /// </summary>
    protected virtual void SetUpArrowButton()
    {
        bool active = true;
        if(imageNum == 1)
        {
            active = false;
        }

        for (int i = 0; i < _arrowButtonParent.childCount; i++)
        {
            _arrowButtonParent.GetChild(i).gameObject.SetActive(active);
        }

        CheckArrowButton();
    }

    /// <summary>
    /// Rechecking every frame means a page set through the nowGroupNum setter still updates the
    /// arrows.
    /// </summary>
    void Update()
    {
        CheckArrowButton();
    }

    private void CheckArrowButton()
    {
        if (_nowGroupNum + 1 < imageNum)
        {
            nextButton.SetActive(true);
        }
        else
        {
            nextButton.SetActive(false);
        }
        if (0 <= _nowGroupNum - 1)
        {
            backButton.SetActive(true);
        }
        else
        {
            backButton.SetActive(false);
        }
    }
}

public class HowToPlayListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear();

        // Integer division drops a partial group: 13 rows with groups of 6 give 2 icons, and fewer
        // than 6 rows give 0.
        imageNum = FindObjectOfType<HowToPlayPageMaker>().rowCount / _drawNumGroup;
        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}

public class ItemListIconMaker : ListIconMaker
{
    public override void SetUp()
    {
        createdGameObject.Clear();

        // Rounds up, and zero items still give one page: 12 items with groups of 6 give 2 pages.
        imageNum = (ItemDataManager.instance.use.Count - 1) / _drawNumGroup + 1;
        offsetX = (imageNum - 1) / 2f;
        SetUpArrowButton();
    }
}
