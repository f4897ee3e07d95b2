/*
 * Serves effect templates by EffectID. LEADERSKILL1 to LEADERSKILL23 are loaded from the skill
 * effect bundle stored by SetSkillEffect. Every other ID is looked up in the serialized list,
 * where a template's name must equal the enum name. EffectMaker instantiates whatever GetEffect
 * returns.
 */
using UnityEngine;

/// <summary>
/// Holds one effect template per EffectID: the leader skill effects from the downloaded skill
/// effect bundle, the others from its own list (matched by name).
/// </summary>
public class EffectManager : MonoBehaviour
{
    private static EffectManager _instance;
    public static EffectManager instance { get { return _instance; } }

    public enum EffectID
    {
        BUMBSHERE,
        HORIZONTAL,
        VIRTICAL,
        BUMB,
        LEADEREFFECT,
        SKILLGAUGEMAX,
        LEADERSKILL1,
        LEADERSKILL2,
        LEADERSKILL3,
        LEADERSKILL4,
        LEADERSKILL5,
        LEADERSKILL6,
        LEADERSKILL7,
        LEADERSKILL8,
        LEADERSKILL9,
        LEADERSKILL10,
        LEADERSKILL11,
        LEADERSKILL12,
        LEADERSKILL13,
        LEADERSKILL14,
        LEADERSKILL15,
        LEADERSKILL16,
        LEADERSKILL17,
        LEADERSKILL18,
        LEADERSKILL19,
        LEADERSKILL20,
        LEADERSKILL21,
        LEADERSKILL22,
        LEADERSKILL23,
        LVUPKIRAKIRA,
    }

    [SerializeField]
    private GameObject[] effect;

    // AssetBundleDownloaderSkillEffectが読み込んだリーダースキルのエフェクト
    private AssetBundle skillEffect;
    public bool isSkillEffectLoaded { get { return skillEffect != null; } }

    private void Awake()
    {
        _instance = this;
    }

    public void SetSkillEffect(AssetBundle bundle)
    {
        skillEffect = bundle;
    }

    public GameObject GetEffect(EffectID id)
    {
        // The range test relies on declaration order: the leader skill IDs form one contiguous
        // block, so an ID added inside that block would be loaded from the bundle.
        if (id >= EffectID.LEADERSKILL1 && id <= EffectID.LEADERSKILL23)
        {
            return skillEffect.LoadAsset<GameObject>(id.ToString());
        }
        // A template whose name differs from the enum name is never found; GetEffect then returns
        // null.
        for (int i = 0; i < effect.Length; i++)
        {
            if (effect[i].name == id.ToString())
            {
                return effect[i];
            }
        }
        return null;
    }
}
