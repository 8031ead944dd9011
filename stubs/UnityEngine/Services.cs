// Stand-in for the Unity engine's services: UnityEngine.Analytics (CustomEvent records its events),
// UnityEngine.Networking (UnityWebRequest really reads http(s) and file:// addresses) and UnityEngine.Video
// (a VideoPlayer that is prepared when its file exists and keeps its playing state, showing no picture).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>Every event sent, in order, with its data.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> Events = new List<(string, IDictionary<string, object>)>();
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone => task.IsCompleted;
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url { get; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Task.Run(Fetch) };

        async Task Fetch()
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    if (File.Exists(uri.LocalPath)) { downloadHandler.data = File.ReadAllBytes(uri.LocalPath); responseCode = 200; }
                    else { isHttpError = true; responseCode = 404; error = "HTTP/1.1 404 Not Found"; }
                    return;
                }
                using var response = await client.GetAsync(uri);
                responseCode = (long)response.StatusCode;
                if (!response.IsSuccessStatusCode) { isHttpError = true; error = "HTTP/1.1 " + responseCode; return; }
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }

    public class VideoPlayer : Behaviour
    {
        public VideoSource source { get; set; }
        public string url { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }
        public void Prepare()
        {
            isPrepared = url != null && File.Exists(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            if (isPrepared) texture = new RenderTexture { name = Path.GetFileName(url) };
        }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }
}
