/// <summary>
/// Play data: the first and the latest start-up dates of the application, saved as yyyyMMdd.
/// </summary>
public class ApplicationData
{
    private const string FIRST_START_UP_KEY = "FirstStartUpDateKey";
    private const string LATEST_START_UP_KEY = "LatestStartUpDateKey";

    private System.DateTime _firstStartUpDate;
    public System.DateTime firstStartUpDate
    {
        get { return _firstStartUpDate; }
    }

    private System.DateTime _latestStartUpDate;
    public System.DateTime latestStartUpDate
    {
        get { return _latestStartUpDate; }
    }

    /// <summary>
    /// Made once per start-up: a missing first date means this is the first run.
    /// </summary>
    public ApplicationData()
    {
        _latestStartUpDate = System.DateTime.Today;
        int first = SaveData.instance.LoadInt(FIRST_START_UP_KEY, 0);
        if (first == 0)
        {
            _firstStartUpDate = _latestStartUpDate;
        }
        else
        {
            _firstStartUpDate = new System.DateTime(first / 10000, first / 100 % 100, first % 100);
        }
        SaveData.instance.Set(FIRST_START_UP_KEY, ToNumber(_firstStartUpDate));
        SaveData.instance.Set(LATEST_START_UP_KEY, ToNumber(_latestStartUpDate));
        SaveData.instance.Save();
    }

    private int ToNumber(System.DateTime date)
    {
        return date.Year * 10000 + date.Month * 100 + date.Day;
    }
}
