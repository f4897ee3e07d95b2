/*
 * Keeps a single pool of 100 fish objects, created inactive as children of this object on Awake,
 * where an inactive fish counts as free. FishMaker takes free fish from FindSpace and activates
 * them, and FishUpdate ticks only the active ones. A fish becomes available again as soon as it is
 * deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class FishManager : MonoBehaviour {

    // シングルトン宣言
    private static FishManager _instance = null;
    public static FishManager instance { get { return _instance; } }

    private List<GameObject> fishList;
    [SerializeField]
    private GameObject fishObj;

    int fishNum = 100;

    /// <summary>
    /// A later instance destroys its own GameObject, so only the first one builds the pool.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Init()
    {
        fishList = new List<GameObject>();
        for(int i = 0; i < fishNum; i++)
        {
            GameObject obj = Instantiate(fishObj, Vector2.zero, Quaternion.identity);
            //親オブジェクトを設定
            obj.transform.SetParent(this.gameObject.transform, false);
            RectTransform rect = obj.GetComponent<RectTransform>();
            rect.position = new Vector2(0.0f, 0.0f);
            rect.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            obj.SetActive(false);
            fishList.Add(obj);
        }
    }

    public void FishUpdate()
    {
        for(int i = 0;  i < fishNum; i++)
        {
            if(fishList[i].activeSelf == false)
            {
                continue;
            }
            fishList[i].GetComponent<Fish>().FishUpdate();
        }
    }

    /// <summary>
    /// Linear scan returning the first inactive fish, or null when all 100 are active.
    /// </summary>
    public GameObject FindSpace()
    {
        int i = 0;
        for (; i < fishNum; i++)
        {
            if (fishList[i].activeSelf == false)
            {
                break;
            }
        }
        if (i < fishNum)
        {
            return fishList[i];
        }
        return null;
    }


}
