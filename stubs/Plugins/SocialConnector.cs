// Stand-in for the SocialConnector social share plug-in (posts text, a URL and an image to an SNS). It posts
// nothing; it records each post (service, text, URL and image path) so a test can see it.
using System.Collections.Generic;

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

    public class Post
    {
        public ServiceType type;
        public string text, url, imagePath;
    }

    // Every post, in order; a host clears it when it starts over.
    public static readonly List<Post> posts = new List<Post>();

    public static void PostMessage(ServiceType type, string text, string url, string imagePath)
    {
        posts.Add(new Post { type = type, text = text, url = url, imagePath = imagePath });
    }
}
