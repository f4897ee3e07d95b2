using UnityEngine;

/// <summary>
/// Persistent key/int store. Set stages a value and Save() commits the staged values; Save(key,
/// value) writes one key at once. Values go through the Rijndael component on the same object, so
/// PlayerPrefs keeps them only enciphered.
/// </summary>
public class SaveData : MonoBehaviour {
    private static SaveData _instance;
    public static SaveData instance {
        get {
            return _instance;
        }
    }

    private Rijndael rijndael;

    void Awake() {
        _instance = this;
        DontDestroyOnLoad(gameObject);
        rijndael = GetComponent<Rijndael>();
    }

    // The flag of the three-argument forms changes nothing (every caller passes false), so a key
    // written by one form reads back by the other.

    public int LoadInt(string key, int defaultValue) {
        if (!PlayerPrefs.HasKey(key)) {
            return defaultValue;
        }
        return int.Parse(rijndael.Decrypt(PlayerPrefs.GetString(key)));
    }

    public int LoadInt(string key, int defaultValue, bool flag) {
        return LoadInt(key, defaultValue);
    }

    // PlayerPrefs holds it in memory until the next PlayerPrefs.Save, whoever calls it.
    public void Set(string key, int value) {
        PlayerPrefs.SetString(key, rijndael.Encrypt(value.ToString()));
    }

    public void Set(string key, int value, bool flag) {
        Set(key, value);
    }

    public void Save() {
        PlayerPrefs.Save();
    }

    public void Save(string key, int value) {
        Set(key, value);
        Save();
    }

    public void Save(string key, int value, bool flag) {
        Save(key, value);
    }
}
