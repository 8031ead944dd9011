/*
 * Downloads a promo list for the device language from a server, parses it into parallel lists of
 * game names, Android bundle IDs and video paths, and then downloads each missing video into the
 * app's persistent data folder. Start launches _ReadGameFile. When that succeeds, it fills the
 * four lists and starts _DownloadVideoClips. Until then the lists stay null, so callers check
 * Names for null before reading them. One controller is kept in the static instance property, its
 * object survives scene loads, and GetShowIndex rotates through the games so each caller gets the
 * next promo.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class CrossPromoController : MonoBehaviour
{
    [SerializeField] private string serverURLHttp = "http://promo-cdn.example/cross/android/";
    [SerializeField] private string serverURLHttps = "https://promo-cdn.example/cross/android/";
    [SerializeField] private string serverVideoURLHttp = "http://promo-cdn.example/cross/video/";
    [SerializeField] private string serverVideoURLHttps = "https://promo-cdn.example/cross/video/";

    /// <summary>
    /// Base name of the list file. A language suffix such as _EN and the .txt extension are added
    /// to it.
    /// </summary>
    [SerializeField] private string remoteGameFilename;

    private List<string> lines;
    /// <summary>
    /// Names, androidAppBundleID, videoClipRemoteURL and videoClipLocalURL are parallel lists:
    /// entry i of each describes the same game, because all four get their entries in the same loop
    /// pass.
    /// </summary>
    private List<string> names;
    private List<string> androidAppBundleID;
    private List<string> videoClipRemoteURL;
    private List<string> videoClipLocalURL;

    public static CrossPromoController instance
    {
        get;
        protected set;
    }

    /// <summary>
    /// Index last handed out by GetShowIndex. It starts at 0, so with two or more games the first
    /// call returns 1.
    /// </summary>
    private int showIndex;

    public List<string> Names
    {
        get { return names; }
    }

    public List<string> AndroidAppBundleID
    {
        get { return androidAppBundleID; }
    }

    public List<string> VideoClipRemoteURL
    {
        get { return videoClipRemoteURL; }
    }

    public List<string> VideoClipLocalURL
    {
        get { return videoClipLocalURL; }
    }

    void Awake()
    {
        // A second controller removes only this component and leaves its GameObject in place. It
        // returns before it can take over the static instance.
        if(instance != null && instance != this)
        {
            Destroy(this);
            return;
        }

        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(_ReadGameFile(serverURLHttps));
        // Keeping the object across scene loads keeps the downloaded lists available to later
        // levels.
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Advances first and then returns, wrapping to 0 after the last name. With three names,
    /// successive calls return 1, 2, 0, 1. Before the list exists, or with zero or one names, it
    /// returns 0.
    /// </summary>
    public int GetShowIndex()
    {
        if (names != null)
        {
            if(showIndex < names.Count - 1) showIndex ++;
            else showIndex = 0;

            return showIndex;
        }

        return 0;
    }

    /// <summary>
    /// Requests the list for the device language over HTTPS; a failed request leaves the lists empty.
    /// </summary>
    IEnumerator _ReadGameFile(string serverURL)
    {
        // Each branch below swaps in a two-letter suffix; for example, German gives <base>_DE.txt.
        // Languages not listed keep <base>.txt.
        string filename = serverURL + remoteGameFilename + ".txt";

        if (Application.systemLanguage == SystemLanguage.English)
        {
            filename = serverURL + remoteGameFilename + "_EN.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Arabic)
        {
            filename = serverURL + remoteGameFilename + "_AR.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            filename = serverURL + remoteGameFilename + "_DE.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            filename = serverURL + remoteGameFilename + "_ES.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            filename = serverURL + remoteGameFilename + "_FR.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Indonesian)
        {
            filename = serverURL + remoteGameFilename + "_ID.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            filename = serverURL + remoteGameFilename + "_IT.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            filename = serverURL + remoteGameFilename + "_JP.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            filename = serverURL + remoteGameFilename + "_KR.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Polish)
        {
            filename = serverURL + remoteGameFilename + "_PL.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            filename = serverURL + remoteGameFilename + "_PT.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            filename = serverURL + remoteGameFilename + "_RU.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Thai)
        {
            filename = serverURL + remoteGameFilename + "_TH.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            filename = serverURL + remoteGameFilename + "_TR.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            filename = serverURL + remoteGameFilename + "_VN.txt";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            filename = serverURL + remoteGameFilename + "_CN.txt";
        }
        else
        {
            filename = serverURL + remoteGameFilename + ".txt";
        }

        using UnityWebRequest www = UnityWebRequest.Get(filename);

        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            // The list is never fetched again over plain HTTP, where it could be altered on the way.
            Debug.Log(www.error);
        }
        else
        {
            string result = www.downloadHandler.text;

            // Splitting on both \r and \n and dropping empty entries lets CRLF and LF files parse
            // the same way and skips blank lines, so line positions count only non-empty lines.
            lines = new List<string>(result.Split(new string[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));

            int gameCount;

            if (int.TryParse(lines[0], out gameCount))
            {
                names = new List<string>();
                androidAppBundleID = new List<string>();

                videoClipRemoteURL = new List<string>();
                videoClipLocalURL = new List<string>();

                for (int i = 0; i < gameCount; i++)
                {
                    string filenameVideo = lines[3 + (i * 3)];
                    string localVideoPath = Path.Combine(Application.persistentDataPath, filenameVideo);

                    // A video name that resolves outside the persistent data folder, such as one
                    // starting with ../, drops the whole game from all four lists, which keeps
                    // them the same length.
                    if (!IsInsideFolder(Application.persistentDataPath, localVideoPath))
                    {
                        Debug.Log("Skipping promo video outside data folder: " + filenameVideo);
                        continue;
                    }

                    names.Add(lines[1 + (i * 3)]);
                    androidAppBundleID.Add(lines[2 + (i * 3)]);

                    // Videos are always fetched over HTTPS.
                    videoClipRemoteURL.Add(serverVideoURLHttps + filenameVideo);
                    videoClipLocalURL.Add(localVideoPath);
                }

                // Starts the downloads only after every list is built, since _DownloadVideoClips
                // walks them by index.
                StartCoroutine(_DownloadVideoClips());
            }
        }
    }

    /// <summary>
    /// Reports whether path, once fully resolved, lies under baseFolder. The base gets exactly one
    /// trailing separator, so a sibling such as data2 does not match data, and the ordinal prefix
    /// test compares characters exactly. A path that Path.GetFullPath cannot resolve counts as
    /// outside.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        try
        {
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, System.StringComparison.Ordinal);
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    IEnumerator _DownloadVideoClips()
    {
        // Downloads one video at a time. A file already on disk is kept and not fetched again, so
        // videos persist between runs.
        for (int i = 0; i < VideoClipLocalURL.Count; i++)
        {
            if (!File.Exists(VideoClipLocalURL[i]))
            {
                using UnityWebRequest www = UnityWebRequest.Get(VideoClipRemoteURL[i]);

                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    // A failed download is only logged. The loop moves on, and that file stays
                    // missing until a later run fetches it.
                    Debug.Log(www.error);
                }
                else
                {
                    File.WriteAllBytes(VideoClipLocalURL[i], www.downloadHandler.data);

                    // Waits 0.3 s after each saved video before sending the next request.
                    yield return new WaitForSeconds(0.3f);
                }
            }
        }
    }
}
