using UnityEngine;

/// <summary>
/// Persistent key/int store. Set stages a value and Save() commits the staged values; Save(key,
/// value) writes one key at once.
/// </summary>
public class SaveData : MonoBehaviour {
    private static SaveData _instance;
    public static SaveData instance {
        get {
            return _instance;
        }
    }

    void Awake() {
        _instance = this;
    }

    public int LoadInt(string key, int defaultValue) {
        throw new System.NotImplementedException();
    }

    public int LoadInt(string key, int defaultValue, bool flag) {
        throw new System.NotImplementedException();
    }

    public void Set(string key, int value) {
        throw new System.NotImplementedException();
    }

    public void Set(string key, int value, bool flag) {
        throw new System.NotImplementedException();
    }

    public void Save() {
        throw new System.NotImplementedException();
    }

    public void Save(string key, int value) {
        throw new System.NotImplementedException();
    }

    public void Save(string key, int value, bool flag) {
        throw new System.NotImplementedException();
    }
}
