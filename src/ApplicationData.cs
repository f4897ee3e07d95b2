/// <summary>
/// Play data: the first and the latest start-up dates of the application.
/// </summary>
public class ApplicationData
{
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

    public ApplicationData()
    {
    }
}
