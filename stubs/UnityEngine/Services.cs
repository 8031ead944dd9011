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
    public static class Analytics
    {
        /// <summary>Every event sent, in order, with its data.</summary>
        public static readonly List<(string name, IDictionary<string, object> data)> Events = new List<(string, IDictionary<string, object>)>();
        /// <summary>
        /// Returns nothing here, whereas Unity's CustomEvent returns an AnalyticsResult. Events are
        /// only added to the Events list and never sent anywhere.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) => Events.Add((customEventName, eventData));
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
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { task = Task.Run(Fetch) };
        /// <summary>Releases the downloaded body.</summary>
        public void Dispose() => downloadHandler.data = null;

        async Task Fetch()
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    if (File.Exists(uri.LocalPath)) downloadHandler.data = File.ReadAllBytes(uri.LocalPath);
                    else { isHttpError = true; error = "HTTP/1.1 404 Not Found"; }
                    return;
                }
                using var response = await client.GetAsync(uri);
                if (!response.IsSuccessStatusCode) { isHttpError = true; error = "HTTP/1.1 " + (int)response.StatusCode; return; }
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.Message;
            }
        }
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
        /// <summary>
        /// Preparation finishes at once here, and isPrepared is already set when Prepare returns.
        /// Unity's VideoPlayer prepares asynchronously and reports through prepareCompleted. A
        /// missing file just leaves the player unprepared, with no error event.
        /// </summary>
        public void Prepare()
        {
            isPrepared = url != null && File.Exists(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
            if (isPrepared) texture = new RenderTexture { name = Path.GetFileName(url) };
        }
        public void Play() => isPlaying = true;
    }
}
