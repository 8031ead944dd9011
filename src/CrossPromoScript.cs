/*
 * Shows one cross-promo each time its object is enabled. It asks the controller for the next
 * index, fills in the game name and localized texts, and plays that game's downloaded video into a
 * RawImage. A download button opens the game's store page. Nothing is shown until the controller's
 * lists exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class CrossPromoScript : MonoBehaviour
{
    [SerializeField] private GameObject bg;
    [SerializeField] private RawImage rawImage;
    [SerializeField] private VideoPlayer videoPlayer;

    [SerializeField] private Text titleText;
    [SerializeField] private Text nameText;
    [SerializeField] private Text buttonPlayText;

    [SerializeField] private bool isLogFirebaseEvent;
    [SerializeField] private string firebaseShowEventName;
    [SerializeField] private string firebaseClickEventName;

    private int showIndex;

    void OnEnable()
    {
        // The background stays hidden unless _PlayVideo finds a valid promo to show.
        bg.SetActive(false);

        if (CrossPromoController.instance.Names != null)
        {
            showIndex = CrossPromoController.instance.GetShowIndex();

            StartCoroutine(_PlayVideo());
        }
    }

    IEnumerator _PlayVideo()
    {
        //if promo index valid
        if(showIndex < CrossPromoController.instance.VideoClipLocalURL.Count)
        {
            bg.SetActive(true);

            nameText.text = CrossPromoController.instance.Names[showIndex];

            SetButtonPlayText();

            videoPlayer.source = VideoSource.Url;
            videoPlayer.url = CrossPromoController.instance.VideoClipLocalURL[showIndex];
            videoPlayer.Prepare();

            // Checks every 0.1 s until the player has loaded the file, because the player's
            // texture is read only after preparation.
            while(!videoPlayer.isPrepared)
            {
                yield return new WaitForSeconds(0.1f);
            }

            rawImage.texture = videoPlayer.texture;

            videoPlayer.Play();
        }
    }

    public void ButtonDownload()
    {
        if(CrossPromoController.instance.AndroidAppBundleID[showIndex] != "")
        {
            Application.OpenURL("market://details?id=" + CrossPromoController.instance.AndroidAppBundleID[showIndex]);
        }
    }

    void SetButtonPlayText()
    {
        // Both texts are looked up by key in Strings.cur, so they follow the current localization.
        buttonPlayText.text = Strings.cur["crosspromo_play"];
        titleText.text = Strings.cur["crosspromo_title"];
    }
}
