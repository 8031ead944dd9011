using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start scene as the engine would load it: the persistent managers with the gift pop-ups, and
/// the start panel. Reloading it leaves the managers that already run.
/// </summary>
public static class StartScreen
{
    public static StartPanel panel;

    /// <summary>
    /// promoFolder is the cross-promotion server, a folder of this machine.
    /// </summary>
    public static void Register(string promoFolder)
    {
        // The correct and wrong marks that levels show are prefabs.
        SceneObjects.PrefabTypes.Add(typeof(AutoDestroySelf));
        EngineHost.RegisterScene("StartScreen", () =>
        {
            SceneObjects.Make<AudioManager>();
            SceneObjects.Make<GameManager>(setup: gm =>
            {
                foreach (Strings.Language lang in Enum.GetValues(typeof(Strings.Language)))
                {
                    gm.fontsBold[lang] = new TMP_FontAsset { name = lang + " Bold" };
                    gm.fontsregular[lang] = new TMP_FontAsset { name = lang + " Regular" };
                }
                var promo = gm.Field<CrossPromoController>("crossPromoController");
                string url = new Uri(Path.GetFullPath(promoFolder) + "/").AbsoluteUri;
                promo.Set("remoteGameFilename", "crosspromo").Set("serverURLHttps", url).Set("serverURLHttp", url)
                    .Set("serverVideoURLHttps", url).Set("serverVideoURLHttp", url);
                promo.gameObject.SetActive(false);
                var canvas = SceneObjects.Child(gm.transform, "Canvas").transform;
                SceneObjects.Make<DailyGiftPanel>(canvas, p => p.gameObject.AddComponent<AudioSource>());
                SceneObjects.Make<NotificationBulbGiftPanel>(canvas, p => p.gameObject.AddComponent<AudioSource>());
                SceneObjects.Make<WatchAdPanel>(canvas);
            });
            panel = SceneObjects.Make<StartPanel>();
        });
    }

    public static void Click(Button button)
    {
        ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }
}

public static class Program
{
    static void Print(string step)
    {
        var gm = GameManager.instance;
        Console.WriteLine($"{step}: scene {SceneManager.GetActiveScene().name}, coins {gm.coins}, last unlocked level {gm.lastUnlockedLevel}");
    }

    public static void Main()
    {
        StartScreen.Register(Path.Combine(AppContext.BaseDirectory, "promo"));
        SceneManager.LoadScene("StartScreen");
        EngineHost.RunFrames(3);
        Print("start");

        StartScreen.Click(StartScreen.panel.readyButton);
        EngineHost.RunFrames(3);
        Print("after Ready");
    }
}
