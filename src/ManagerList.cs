/*
 * Keeps one persistent registry of manager GameObjects keyed by a type name. Registering reparents
 * each object under the registry, so it survives scene loads with it, and DestroyManager destroys
 * every registered object and empties the registry so the managers can be created afresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerList : MonoBehaviour {


    Dictionary<string, GameObject> objectList;
    List<string> keyList;
    // singletone
     static ManagerList _instance = null;
    public static ManagerList instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// 自身のインスタンス生成.
    /// </summary>
    void Awake() {
        if (_instance == null) {
            _instance = this;
            //ゲームの間は死なせない
            //マネージャーリストを生成する.
            objectList = new Dictionary<string, GameObject>();
            keyList = new List<string>();
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// マネージャを追加
    /// </summary>
    public void SetManagerList(string typeName,GameObject obj) {
        // Dictionary.Add throws on a duplicate key before keyList is touched, so the two
        // collections stay in step.
        objectList.Add(typeName, obj);
        keyList.Add(typeName);
        obj.transform.SetParent(transform);
    }

    /// <summary>
    /// マネージャーリストを消去.
    /// シーンをまたぐときに呼ぶ...マネージャをすべてResourcesから再取得させるため
    /// </summary>
    public void DestroyManager()
    {
        // keyList keeps registration order, so objects are destroyed in the order they were added;
        // Unity carries out each Destroy at the end of the frame.
        for (int i = 0; i < keyList.Count; i++)
        {
            string key = keyList[i];
            GameObject obj = objectList[key];
            Destroy(obj);
            obj = null;
        }
        keyList.Clear();
        objectList.Clear();
    }


}
