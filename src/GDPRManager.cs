/*
 * On launch, decides whether the consent canvas must be shown, and remembers the outcome in the
 * PlayerPrefs key "Gdpr_Control". Start checks that key. While it is 0, MakeGdprTrans awaits
 * GetCountryInfoFromIp, which downloads a JSON description of the caller's IP. It then compares
 * the "country" field against a fixed list of codes, and also matches the US when "region" is
 * California. On a match it tags the canvas and activates it, and the canvas stores the key once
 * the player accepts. Otherwise the key is stored at once, so the lookup is skipped on later
 * launches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Threading.Tasks;


using Newtonsoft.Json.Linq;
using System.Net;


public class GDPRManager : MonoBehaviour
{
    /// <summary>
    /// Canvas that is activated when consent is needed; its ipCountryCode is assigned just before
    /// activation.
    /// </summary>
    public GdprScript gdprCanvas;

    /// <summary>
    /// Where the country of the caller's IP is looked up.
    /// </summary>
    public static string countryLookupUrl = "http://ipinfo.io";

    void Start()
    {
        // A missing key reads as 0, so a fresh install always runs the lookup. The key becomes 1
        // either in MakeGdprTrans's out-of-list branch or when the player accepts on the canvas.
        if (PlayerPrefs.GetInt("Gdpr_Control", 0) == 0)
        {
            MakeGdprTrans();
        }

    }


    private async void MakeGdprTrans()
    {
        // The rest of the method runs only after the download completes, so the canvas stays
        // inactive until the response has been parsed.
        JToken IpInfo = await GetCountryInfoFromIp();

        // The codes are matched by exact string equality with the response's "country" value, so
        // case and spelling must match the lookup format.
        List<string> ipListForGdprControl = new List<string>();
        ipListForGdprControl.Add("BE");
        ipListForGdprControl.Add("BG");
        ipListForGdprControl.Add("CZ");
        ipListForGdprControl.Add("DK");
        ipListForGdprControl.Add("DE");
        ipListForGdprControl.Add("EE");
        ipListForGdprControl.Add("IE");
        ipListForGdprControl.Add("GR");
        ipListForGdprControl.Add("ES");
        ipListForGdprControl.Add("FR");
        ipListForGdprControl.Add("HR");
        ipListForGdprControl.Add("IT");
        ipListForGdprControl.Add("CY");
        ipListForGdprControl.Add("LV");
        ipListForGdprControl.Add("LT");
        ipListForGdprControl.Add("LU");
        ipListForGdprControl.Add("HU");
        ipListForGdprControl.Add("MT");
        ipListForGdprControl.Add("NL");
        ipListForGdprControl.Add("AT");
        ipListForGdprControl.Add("PL");
        ipListForGdprControl.Add("PT");
        ipListForGdprControl.Add("RO");
        ipListForGdprControl.Add("SI");
        ipListForGdprControl.Add("SK");
        ipListForGdprControl.Add("FI");
        ipListForGdprControl.Add("SE");
        ipListForGdprControl.Add("IS");
        ipListForGdprControl.Add("LI");
        ipListForGdprControl.Add("NO");
        ipListForGdprControl.Add("CH");
        ipListForGdprControl.Add("GB");

        string country = IpInfo["country"].ToString();
        // Example: country "US" with region "California" enters this block, while "US" with any
        // other region falls to the else branch.
        if (ipListForGdprControl.Contains(country) || (IpInfo["country"].ToString() == "US" && IpInfo["region"].ToString() == "California"))
        {
            Debug.Log("i am in ip block");

            if (IpInfo["country"].ToString() == "US" && IpInfo["region"].ToString() == "California")
            {
                // The California case gets the "_US_Ca" suffix; every other matching country gets
                // an empty string.
                gdprCanvas.ipCountryCode = "_US_Ca";
            }
            else
            {
                gdprCanvas.ipCountryCode = "";
            }

            gdprCanvas.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("i am out ip block");

            // Storing 1 here makes Start skip the network lookup on every later launch.
            PlayerPrefs.SetInt("Gdpr_Control", 1);
        }
    }

    public async static Task<JToken> GetCountryInfoFromIp()
    {
        using WebClient wc = new WebClient();
        // The whole response body is read as one string and parsed as JSON; the caller indexes the
        // result by the "country" and "region" keys.
        var result = await wc.DownloadStringTaskAsync(countryLookupUrl);

        return JToken.Parse(result);
    }






}
