// Stand-in for the game's ranking server: an HttpListener on 127.0.0.1 at the port given to it, in memory only.
// GET (any path) serves the top-score text, whose first line is the best score; POST (any path) takes a score
// as SNSRankng posts it (form fields "score" and "userID") and keeps the best.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public sealed class RankingServer : IDisposable
{
    public readonly record struct Entry(long score, string userID);

    readonly HttpListener listener = new HttpListener();
    readonly List<Entry> posted = new List<Entry>();
    long best;

    public RankingServer(int port, long best = 0)
    {
        this.best = best;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public long Best { get { lock (posted) return best; } }
    // Every score posted, in order.
    public Entry[] Posted { get { lock (posted) return posted.ToArray(); } }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }   // stopped
            Answer(context);
        }
    }

    void Answer(HttpListenerContext context)
    {
        string reply;
        if (context.Request.HttpMethod == "POST")
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            if (long.TryParse(form["score"], out long score))
            {
                lock (posted)
                {
                    posted.Add(new Entry(score, form["userID"]));
                    if (score > best) best = score;
                }
                reply = "OK";
            }
            else
            {
                context.Response.StatusCode = 400;
                reply = "no score";
            }
        }
        else
        {
            reply = Best + "\r\n";
        }
        byte[] bytes = Encoding.UTF8.GetBytes(reply);
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
