/*
 * Shows the consent canvas with texts from Strings.cur and persists it across scene loads. For
 * Arabic, a separate prebuilt description object replaces the generated description text.
 * Accepting stores "Gdpr_Control" = 1, so the lookup and canvas are skipped on later launches.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GdprScript : MonoBehaviour
{
    public string ipCountryCode { get; set; } = "";

    [SerializeField] private TextMeshProUGUI textHeader;
    [SerializeField] private TextMeshProUGUI textDescription;
    [SerializeField] private TextMeshProUGUI textAcceptButton;
    [SerializeField] private Button button;
    [SerializeField] private GameObject textDescAR;

    private void Awake()
    {
        // Kept across scene loads, so the canvas stays available until the player accepts.
        DontDestroyOnLoad(gameObject);
        button.onClick.AddListener(AcceptAndContinue);

        Strings.SetText(textHeader, Strings.cur["gdpr_consent_title"]);

        if (Strings.curLang == Strings.Language.AR)
        {
            textDescAR.SetActive(true);
            textDescription.gameObject.SetActive(false);
        }
        else
        {

            textDescAR.SetActive(false);
            textDescription.gameObject.SetActive(true);
            Strings.SetText(textDescription, Strings.cur["gdpr_consent_text"]);

        }



        Strings.SetText(textAcceptButton, Strings.cur["gdpr_consent_button"]);
    }

    public void AcceptAndContinue()
    {
        PlayerPrefs.SetInt("Gdpr_Control", 1);
        gameObject.SetActive(false);
    }
}
