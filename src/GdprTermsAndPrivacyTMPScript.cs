using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class GdprTermsAndPrivacyTMPScript : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Camera camera = null;

        TMP_Text tmpText = GetComponent<TMP_Text>();




        // The camera is null, which fits a Screen Space Overlay canvas. The result is -1 when no
        // link is under the pointer.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(tmpText, Input.mousePosition, camera);


        if (linkIndex != -1)
        { // was a link clicked?
            TMP_LinkInfo linkInfo = tmpText.textInfo.linkInfo[linkIndex];
            // open the link id as a url, which is the metadata we added in the text field
            Application.OpenURL(linkInfo.GetLinkID());
        }
    }
}
