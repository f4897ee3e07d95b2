/*
 * Per-cat component holding identity, art names, level, experience and skill, saved through
 * SaveData under the save key plus Use, Lv, Exp or SkillLv. Awake caches the sibling NekoSkill, so
 * loading, skill and save methods depend on it having run. Experience follows a triangular curve:
 * AddExp raises exp, GetNekoLevel climbs levels while exp reaches the next threshold, and both
 * thresholds derive from level and baseExp. Sprites are loaded by name from an asset bundle.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoData : MonoBehaviour
{
    public enum NekoID
    {
        ID_NEKO1,
        ID_NEKO2,
        ID_NEKO3,
        ID_NEKO4,
        ID_NEKO5,
        ID_NEKO6,
        ID_NEKO7,
        ID_NEKO8,
        ID_NEKO9,
        ID_NEKO10,
        ID_NEKO11,
        ID_NEKO12,
        ID_NEKO13,
        ID_NEKO14,
        ID_NEKO15,
        ID_NEKO16,
        ID_NEKO17,
        ID_NEKO18,
        ID_NEKO19,
        ID_NEKO20,
        ID_NEKO21,
        ID_NEKO22,
        ID_NEKO23,
        ID_ALL,
    }

    [SerializeField] private NekoID _id;

    [SerializeField] private string _wSoundFile = null;
    [SerializeField] private bool _canUse = false;
    [SerializeField] private string _assetBundleName = null;

    [SerializeField] private string _nekoName = null;   // ねこの名前

    [SerializeField] private string _image = null;        // ねこの画像
    [SerializeField] private string _imageNone = null;        // ねこの画像

    [SerializeField] private string _imageEXP = null;        // ねこの画像


    [SerializeField] private AnimatorClipInfo _animationController;     // ねこのアニメーション
    [SerializeField] private string _saveKey;                           // セーブのキー

    [SerializeField] private int _lv = 1;               // レベル
    [SerializeField] private int _maxLv = 1;            // 最大レベル
    /// <summary>
    /// Not serialized; LoadNekoData fills it from storage.
    /// </summary>
    private int _exp = 0;                               // ねこの経験値

    [SerializeField] private NekoSkill _skill;

    // スキルパーセント
    [SerializeField] public string skillMemo;

    // これをもとに貯めるポイントが計算される
    [SerializeField] private int point;
    /// <summary>
    /// Points gained for each level above 1; see GetPoint.
    /// </summary>
    [SerializeField] private int pointUp;

    /// <summary>
    /// Scales every experience threshold; see GetNekoExpMax.
    /// </summary>
    [SerializeField] private int baseExp = 100;    // ねこの経験値上昇

    [SerializeField] private NekoCategory.NekoColor _color;
    [SerializeField] private NekoCategory.Ornaments[] _ornaments;
    [SerializeField] private NekoCategory.Appearance[] _appearance;
    [SerializeField] private NekoCategory.Skill _skillCategory;

    [SerializeField] private EffectManager.EffectID _skillEffectID;

    public NekoID id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public string wSoundFile
    {
        get
        {
            return _wSoundFile;
        }
        set
        {
            _wSoundFile = value;
        }
    }

    public bool canUse
    {
        get
        {
            return _canUse;
        }
        set
        {
            _canUse = value;
        }
    }

    public string assetBundleName
    {
        get
        {
            return _assetBundleName;
        }
        set
        {
            _assetBundleName = value;
        }
    }

    public string nekoName
    {
        get
        {
            return _nekoName;
        }
    }

    public string image
    {
        get
        {
            return _image;
        }
    }

    public string imageNone
    {
        get
        {
            return _imageNone;
        }
    }

    public string imageEXP
    {
        get
        {
            return _imageEXP;
        }
    }

    public AnimatorClipInfo animationController
    {
        get
        {
            return _animationController;
        }
    }

    public string saveKey
    {
        get
        {
            return _saveKey;
        }
    }

    public int lv
    {
        get
        {
            return _lv;
        }
        set
        {
            _lv = value;
        }
    }

    public int maxLv
    {
        get
        {
            return _maxLv;
        }
        set
        {
            _maxLv = value;
        }
    }

    public int exp
    {
        get
        {
            return _exp;
        }
        set
        {
            _exp = value;
        }
    }

    public NekoSkill skill
    {
        get
        {
            return _skill;
        }
    }

    public NekoCategory.NekoColor color
    {
        get
        {
            return _color;
        }
    }

    public NekoCategory.Ornaments[] ornaments
    {
        get
        {
            return _ornaments;
        }
    }

    public NekoCategory.Appearance[] appearance
    {
        get
        {
            return _appearance;
        }
    }

    public NekoCategory.Skill skillCategory
    {
        get
        {
            return _skillCategory;
        }
    }

    // スキルのエフェクトID
    public EffectManager.EffectID skillEffectID
    {
        get
        {
            return _skillEffectID;
        }
    }

    // シーンに入った時よばれる
    void Awake()
    {
        _skill = gameObject.GetComponent<NekoSkill>();
    }

    // ねこのデータ取得
    public void LoadNekoData()
    {

        // The stored Use flag can only turn canUse on; a stored 0 leaves the inspector value
        // unchanged.
        string key = _saveKey + "Use";
        if (SaveData.instance.LoadInt(key, 0) == 1)
        {
            _canUse = true;
        }

        key = _saveKey + "Lv";
        _lv = SaveData.instance.LoadInt(key, 1);
        key = _saveKey + "Exp";
        _exp = SaveData.instance.LoadInt(key, 0);
        key = _saveKey + "SkillLv";
        // Needs Awake to have set _skill first.
        _skill.level = SaveData.instance.LoadInt(key, 1);

    }

    /// <summary>
    /// Returns true only when the addition crosses into a new level. At max level it adds nothing
    /// and returns false.
    /// </summary>
    public bool AddExp(int add)
    {
        if (_lv == _maxLv)
        {
            return false;
        }

        _exp += add;
        // Example with baseExp 100 at level 1: the threshold is 0 + 1*100 = 100, so adding 120
        // moves to level 2, whose range is 100 to 300. Both Exp and Lv are then saved.
        if (_exp >= GetNekoNextExpMax())
        {
            GetNekoLevel();
            string key = _saveKey + "Exp";
            SaveData.instance.Save(key, _exp);
            key = _saveKey + "Lv";
            SaveData.instance.Save(key, _lv);
            return true;
        }
        SaveData.instance.Save(_saveKey + "Exp", _exp);

        return false;
    }

    // 猫レベルの取得
    public void GetNekoLevel()
    {
        // Can climb several levels in one call. On reaching maxLv, exp is clamped to that level's
        // floor from GetNekoExpMax.
        for (int i = _lv; i < _maxLv; i++)
        {
            if (_exp < GetNekoNextExpMax())
            {
                break;
            }
            _lv += 1;
            if (_lv == _maxLv)
            {
                _exp = GetNekoExpMax();
            }
        }
    }

    // 経験値の最小値
    public int GetNekoExpMax()
    {
        // Cumulative exp needed to reach the current level is baseExp times (lv-1)*lv/2. For
        // example, level 3 gives 2*1.5 = 3, or 300 with baseExp 100.
        int i = 0;
        if (_lv == 1)
        {
            return i;
        }
        i = (int)((_lv - 1) * (_lv / 2f));
        return i * baseExp;
    }

    // 経験値の最大値
    public int GetNekoNextExpMax()
    {
        // The next threshold is the current floor plus lv*baseExp. For example, level 3 gives 300
        // + 300 = 600, which equals level 4's floor.
        int i = GetNekoExpMax();
        return i + _lv * baseExp;
    }

    // ねこのスキルレベル
    public void NekoSkillLvUp(int num)
    {
        // On a cat that is not yet usable, the first unit of num only unlocks it and the rest goes
        // to skill levels. For example, num 3 on a locked cat unlocks it and passes 2.
        if (num <= 0)
        {
            return;
        }

        // 仲間になっていなかったら
        if (!_canUse)
        {
            _canUse = true;
            num--;
        }

        // SkillLv is saved only when SkillLvUp returns true; a canUse change made here is stored
        // only when SaveNekoData runs.
        if (_skill.SkillLvUp(num))
        {
            string key = _saveKey + "SkillLv";
            SaveData.instance.Save(key, _skill.level);
        }

    }

    public int GetPoint()
    {
        // Level 1 yields point, and each extra level adds pointUp. For example, point 10 and
        // pointUp 2 at level 4 give 16.
        return point + (_lv - 1) * pointUp;
    }

    // 猫の画像を取得
    public Sprite GetNekoImage()
    {

        // アセットバンドルがあれば
        if (assetBundleName != string.Empty && _image != string.Empty)
        {
            // Reached only when neither the bundle name nor the image name equals the empty
            // string; the loaded asset is cast to Sprite.
            Sprite sprite = (Sprite)AssetBundleManager.instance.LoadAsset(assetBundleName, _image);
            return sprite;
        }

        // 無ければnull
        return null;
    }

    // 猫の画像を取得
    public Sprite GetNekoNoneImage()
    {
        if (assetBundleName != string.Empty && _imageNone != string.Empty)
        {
            return (Sprite)AssetBundleManager.instance.LoadAsset(assetBundleName, _imageNone);
        }
        return null;
    }

    // 猫の画像を取得
    public Sprite GetNekoEXPImage()
    {

        // アセットバンドルがあれば
        if (assetBundleName != string.Empty && _imageEXP != string.Empty)
        {
            Sprite sprite = (Sprite)AssetBundleManager.instance.LoadAsset(assetBundleName, _imageEXP);
            return sprite;
        }

        // 無ければnull
        return null;
    }

    // ねこのデータ保存
    public void SaveNekoData()
    {
        string key = _saveKey + "Use";
        // Stores canUse as 1 or 0, which LoadNekoData reads back by comparing with 1.
        if (_canUse)
        {
            SaveData.instance.Set(key, 1);
        }
        else
        {
            SaveData.instance.Set(key, 0);
        }

        // レベル、経験値、スキルレベル保存
        key = _saveKey + "Lv";
        SaveData.instance.Set(key, _lv);
        key = _saveKey + "Exp";
        SaveData.instance.Set(key, _exp);
        key = _saveKey + "SkillLv";
        SaveData.instance.Set(key, _skill.level);
        SaveData.instance.Save();
    }

    /// <summary>
    /// Resets this cat to locked, level 1, exp 0 and skill level 1, both in memory and in storage.
    /// </summary>
    public void TutorialInit()
    {
        string key = _saveKey + "Use";
        _canUse = false;
        SaveData.instance.Set(key, 0);
        _lv = 1;
        key = _saveKey + "Lv";
        SaveData.instance.Set(key, _lv);
        _exp = 0;
        key = _saveKey + "Exp";
        SaveData.instance.Set(key, _exp);
        _skill.level = 1;
        key = _saveKey + "SkillLv";
        SaveData.instance.Set(key, _skill.level);
        SaveData.instance.Save();
    }
}
