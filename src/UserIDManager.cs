/// <summary>
/// ユーザー固有のID管理: the user's own ID, sent with the ranking score. One ID is held at a time;
/// 0 means none.
/// </summary>
public class UserIDManager {
    public enum IDNumber {
        FIRST,
        SECOND,
    }

    private const string USER_ID_KEY = "UserIDKey";

    public UserIDManager() {
        _userID = (uint)SaveData.instance.LoadInt(USER_ID_KEY, 0);
    }

    private uint _userID;
    public uint userID {
        get { return _userID; }
    }

    /// <summary>
    /// Makes and saves a new ID only while none is held; num does not change how.
    /// </summary>
    public void CreateID(IDNumber num) {
        if (_userID != 0) {
            return;
        }
        _userID = new IDFactory().CreateID();
        Save();
    }

    public void DestroyUserID() {
        _userID = 0;
        Save();
    }

    // IDが無ければ作る（CreateIDがIDのあるときは何もしない）
    public void CheckUserID() {
        CreateID(IDNumber.FIRST);
    }

    public void Save() {
        SaveData.instance.Save(USER_ID_KEY, (int)_userID);
    }
}
