/*
 * Runs the language picker, a pop-up sliding up from below with one button per language from an
 * inspector-editable dictionary. Start wires each button to ChangeLanguage and marks the current
 * language by enabling only its button image. Picking a different language sets Strings.curLang
 * and asks GameManager to open the settings panel; Escape closes the pop-up while isOpened is set.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using RotaryHeart.Lib.SerializableDictionary;

/// <summary>
/// Concrete subclass so the generic serializable dictionary can be saved and edited in the
/// inspector.
/// </summary>
[Serializable]
public class Language_Button_Dict : SerializableDictionaryBase<Strings.Language, Button>
{
}

public class SelectLanguagePanel : MonoBehaviour
{
    #region Variables
    public static bool isOpened = false;
    [SerializeField] private GameObject bg;
    [SerializeField] private RectTransform popUp;

    [SerializeField] private Language_Button_Dict buttons;

    private Tween popTween;
    private float hiddenY;
    #endregion

    public void ChangeLanguage(Strings.Language lang)
    {
        if(Strings.curLang == lang)
        {
            return;
        }
        // Clears isOpened without running Close's slide-out.
        isOpened = false;
        Strings.curLang = lang;

        GameManager.instance.OpenSettingsPanel();
    }

    void Start()
    {
        isOpened = false;
        // Below the parent's bottom edge by half the pop-up height, e.g. parent 1920 and pop-up
        // 800 give -960 - 400 = -1360.
        hiddenY = -transform.parent.GetComponent<RectTransform>().rect.height / 2 - popUp.sizeDelta.y / 2;
        popUp.anchoredPosition = new Vector2(0, hiddenY);

        RectTransform rt = GetComponent<RectTransform>();
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;

        foreach (KeyValuePair<Strings.Language, Button> btn in buttons)
        {
            // The foreach variable is fresh each pass, so each listener keeps its own language.
            btn.Value.onClick.AddListener(() =>
            {
                ChangeLanguage(btn.Key);
            });

            btn.Value.image.enabled = (Strings.curLang == btn.Key);
        }
    }

    void LateUpdate()
    {
        if (isOpened)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Close();
            }
        }
    }

    public void Open()
    {
        isOpened = true;

        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(0, 0.3f).SetEase(Ease.OutBack, 1.05f);

        bg.SetActive(true);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
    }

    public void Close()
    {
        isOpened = false;

        popTween?.Kill();
        popTween = popUp.DOAnchorPosY(hiddenY, 0.3f).SetEase(Ease.InBack, 1.05f);

        bg.SetActive(false);

        AudioManager.instance.PlaySound(AudioManager.SoundType.swish);
        AudioManager.instance.PlaySound(AudioManager.SoundType.buttonClick);
    }
}
