/*
 * Singleton that groups NekoCategoryData components by color, ornament, appearance and skill
 * category. SetUp must run before any lookup. It rebuilds four dictionaries from the children of
 * the child objects named color, ornaments, appearance and skill, mapping child index i to enum
 * value i. Each NekoCategoryData holds the neko IDs in that category, and the getters return
 * either a whole dictionary or one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class NekoCategory : MonoBehaviour
{
    public enum CategoryKind
    {
        NEKOCOLOR,  // ねこの色
        ORNAMENTS,  // アクセサリー
        APPEARANCE, // 見た目
        SKILL,      // スキル
    };

    public enum NekoColor
    {
        WHITE,
        PINK,
        BLACK,
        BLUE,
        YELLOW,
        GREEN,
        PURPLE,
        BROUN,
        RED,
        /// <summary>
        /// Count sentinel used as the loop bound in SetUp, not a real color.
        /// </summary>
        COLORMAX,
    };

    public enum Ornaments
    {
        STAR,
        FLOWER,
        RIBBON,
        BANDANA,
        FISH,
        HAT,
        BELL,
        ORNAMENTSMAX,
    };

    public enum Appearance
    {
        WOOLLY,
        TORA,
        BUCHI,
        POINTED,
        APPEARANCEMAX,
    };

    /// <summary>
    /// Skill values are grouped into ranges with START/END aliases. Only ERASE has several members,
    /// so the distinct values are ERASE 0 to 5, TIME 6, RANGEBUMB 7, CHANGENEKO 8 and MONEY 9, and
    /// SKILLMAX is 10.
    /// </summary>
    public enum Skill
    {
        // 送り火
        ERASESTART,
        ERASECENTER = ERASESTART,
        ERASEFORM,
        ERASERANDOM,
        ERASEVIRTICAL,
        ERASEHORISONTAL,
        ERASETAP,
        ERASEEND = ERASETAP,

        // タイム
        TIMESTART,
        TIME = TIMESTART,
        TIMEEND = TIMESTART,

        // バンブ
        BUMBSTART,
        RANGEBUMB = BUMBSTART,
        BUNBEND = BUMBSTART,

        // チェンジ
        CHANGESTART,
        CHANGENEKO = CHANGESTART,
        CHANGEEND = CHANGESTART,

        // おかね
        MONEYSTART,
        MONEY = MONEYSTART,
        MONEYEND = MONEYSTART,

        SKILLMAX
    };

    /// <summary>
    /// These are null until SetUp builds them, so any lookup made before SetUp throws.
    /// </summary>
    [SerializeField] private Dictionary<NekoColor, NekoCategoryData> categoryColorData = null;
    [SerializeField] private Dictionary<Ornaments, NekoCategoryData> categoryOrnamentsData = null;
    [SerializeField] private Dictionary<Appearance, NekoCategoryData> categoryAppearanceData = null;
    [SerializeField] private Dictionary<Skill, NekoCategoryData> categorySkillData = null;

    private static NekoCategory _instance = null;

    // シングルトン
    public static NekoCategory instance
    {
        get
        {
            return _instance;
        }
    }

    // シーンに入った時よばれる
    void Awake()
    {
        // The first instance becomes the persistent singleton, and any later copy destroys itself.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void SetUp()
    {//各カテゴリを取得する

        Transform parent;

        parent = transform.Find("color");
        categoryColorData = new Dictionary<NekoColor, NekoCategoryData>();
        // If a group object is missing, its dictionary stays empty. Otherwise the group needs at
        // least COLORMAX (9) children or GetChild throws, and a child without NekoCategoryData
        // stores null.
        if (parent != null)
        {
            for (int i = 0; i < (int)NekoColor.COLORMAX; i++)
            {
                NekoCategoryData child = parent.GetChild(i).GetComponent<NekoCategoryData>();
                categoryColorData.Add((NekoColor)i, child);
            }
        }

        parent = transform.Find("ornaments");
        categoryOrnamentsData = new Dictionary<Ornaments, NekoCategoryData>();
        if (parent != null)
        {
            for (int i = 0; i < (int)Ornaments.ORNAMENTSMAX; i++)
            {
                NekoCategoryData child = parent.GetChild(i).GetComponent<NekoCategoryData>();
                categoryOrnamentsData.Add((Ornaments)i, child);
            }
        }

        parent = transform.Find("appearance");
        categoryAppearanceData = new Dictionary<Appearance, NekoCategoryData>();
        if (parent != null)
        {
            for (int i = 0; i < (int)Appearance.APPEARANCEMAX; i++)
            {
                NekoCategoryData child = parent.GetChild(i).GetComponent<NekoCategoryData>();
                categoryAppearanceData.Add((Appearance)i, child);
            }
        }

        parent = transform.Find("skill");
        categorySkillData = new Dictionary<Skill, NekoCategoryData>();
        if (parent != null)
        {
            // Loops over the 10 distinct skill values, so the skill group needs 10 children in
            // numeric order. Aliases such as ERASECENTER share index 0 with ERASESTART.
            for (int i = 0; i < (int)Skill.SKILLMAX; i++)
            {
                NekoCategoryData child = parent.GetChild(i).GetComponent<NekoCategoryData>();
                categorySkillData.Add((Skill)i, child);
            }
        }
    }

    // ねこの色
    public Dictionary<NekoColor, NekoCategoryData> GetCategoryColor()
    {
        return categoryColorData;
    }
    public NekoCategoryData GetCategoryColor(NekoColor color)
    {
        // Throws KeyNotFoundException for a value that is not in the dictionary, for example when
        // its group object was absent during SetUp.
        return categoryColorData[color];
    }

    // アクセサリー
    public Dictionary<Ornaments, NekoCategoryData> GetCategoryOrnaments()
    {
        return categoryOrnamentsData;
    }

    public NekoCategoryData GetCategoryOrnaments(Ornaments ornaments)
    {
        return categoryOrnamentsData[ornaments];
    }

    // 見た目
    public Dictionary<Appearance, NekoCategoryData> GetCategoryAppearance()
    {
        return categoryAppearanceData;
    }
    public NekoCategoryData GetCategoryAppearance(Appearance appearance)
    {
        return categoryAppearanceData[appearance];
    }

    // スキル
    public Dictionary<Skill, NekoCategoryData> GetCategorySkill()
    {
        return categorySkillData;
    }
    /// <summary>
    /// This GetCategoryColor overload takes a Skill and reads the skill dictionary.
    /// </summary>
    public NekoCategoryData GetCategoryColor(Skill skill)
    {
        return categorySkillData[skill];
    }
}
