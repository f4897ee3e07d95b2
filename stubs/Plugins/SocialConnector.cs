// Stand-in for the SocialConnector social share plug-in (posts text, a URL and an image to an
// SNS). It posts nothing; it only declares what the game's scripts call.

/// <summary>
/// Share API of the plug-in.
/// </summary>
public static class SocialConnector
{
    public enum ServiceType
    {
        Twitter,
        Facebook,
    }

    public static void PostMessage(ServiceType type, string text, string url, string imagePath)
    {
        throw new System.NotImplementedException();
    }
}
