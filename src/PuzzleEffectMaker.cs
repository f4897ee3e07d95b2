/*
 * Caches one effect prefab per ID listed in the Inspector, fetched from EffectManager at Awake,
 * and spawns copies under this object or a given parent. The overloads differ in where the copy
 * lands. Those taking a position place it there in world space. The others keep the prefab's own
 * position as a local offset under the new parent. The Return variants hand back the spawned
 * object so the caller can move or destroy it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuzzleEffectMaker : MonoBehaviour
{
    [SerializeField]
    private EffectManager.EffectID[] effectIDTable;

    private Dictionary<EffectManager.EffectID, GameObject> data;

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        data = new Dictionary<EffectManager.EffectID, GameObject>();

        // Dictionary.Add throws if the table lists the same ID twice.
        for (int i = 0; i < effectIDTable.Length; ++i)
        {
            GameObject obj = EffectManager.instance.GetEffect(effectIDTable[i]);
            data.Add(effectIDTable[i], obj);
        }
    }

    public void AddEffect(EffectManager.EffectID id, Vector3 position)
    {
        // An ID missing from the table throws KeyNotFoundException, in this and every other
        // overload.
        GameObject copy = data[id];
        GameObject obj = Instantiate(copy, transform.position, Quaternion.identity);
        obj.transform.SetParent(transform);
        obj.transform.position = position;
    }

    public void AddEffect(EffectManager.EffectID id)
    {
        GameObject copy = data[id];
        GameObject obj = Instantiate(copy, copy.transform.position, Quaternion.identity);
        // worldPositionStays false keeps the prefab's position as coordinates local to this
        // object.
        obj.transform.SetParent(transform, false);
    }

    public void AddEffect(EffectManager.EffectID id, Transform parent)
    {
        GameObject copy = data[id];
        GameObject obj = Instantiate(copy, copy.transform.position, Quaternion.identity);
        obj.transform.SetParent(parent, false);
    }

    public void AddEffect(EffectManager.EffectID id, Transform parent, Vector3 position)
    {
        GameObject copy = data[id];
        GameObject obj = Instantiate(copy, copy.transform.position, Quaternion.identity);
        obj.transform.SetParent(parent);
        obj.transform.position = position;
    }

    public GameObject AddEffectReturn(EffectManager.EffectID id, Vector3 position)
    {
        GameObject copy = data[id];
        GameObject obj = Instantiate(copy, transform.position, Quaternion.identity);
        obj.transform.SetParent(transform);
        obj.transform.position = position;
        return obj;
    }

    public GameObject AddEffectReturn(EffectManager.EffectID id)
    {
        GameObject copy = data[id];
        GameObject obj = Instantiate(copy, copy.transform.position, Quaternion.identity);
        obj.transform.SetParent(transform, false);
        return obj;
    }
}
