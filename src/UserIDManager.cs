/// <summary>
/// ユーザー固有のID管理: the user's own ID, sent with the ranking score.
/// </summary>
public class UserIDManager {
    public enum IDNumber {
        FIRST,
        SECOND,
    }

    public UserIDManager() {
    }

    private uint _userID;
    public uint userID {
        get { return _userID; }
    }

    public void CreateID(IDNumber num) {
        throw new System.NotImplementedException();
    }

    public void DestroyUserID() {
        throw new System.NotImplementedException();
    }

    public void CheckUserID() {
        throw new System.NotImplementedException();
    }

    public void Save() {
        throw new System.NotImplementedException();
    }
}
