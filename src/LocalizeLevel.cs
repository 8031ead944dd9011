/*
 * Adapts a level scene to the current language once, in Awake. Each ActivateItem row holds one
 * optional GameObject per language, and every assigned one is switched on only if its language
 * equals Strings.curLang and off otherwise. Each MoveItem row then snaps item to the world
 * position of the marker Transform for the current language. Both arrays are filled in the
 * inspector, and Strings.curLang is read only here, so a language change after Awake is not
 * reflected until the object is created again.
 */
using UnityEngine;

public class LocalizeLevel : MonoBehaviour
{
    [Header("Set Active")]
    [SerializeField] private ActivateItem[] activateItems;
    [Header("Move")]
    [SerializeField] private MoveItem[] moveItems;
    /// <summary>
    /// One row of per-language variants. Any slot may be left empty, and an empty slot is skipped,
    /// so that object keeps whatever active state the scene gave it.
    /// </summary>
    [System.Serializable]
    public class ActivateItem
    {
        public GameObject en;
        public GameObject tr;
        public GameObject es;
        public GameObject pt;
        public GameObject de;
        public GameObject fr;
        public GameObject it;
        public GameObject ru;
        public GameObject cns;
        /// <summary>
        /// The vt slot is matched against Strings.Language.VN, not a VT value, in Awake.
        /// </summary>
        public GameObject vt;
        public GameObject cnt;
        public GameObject kr;
        public GameObject pl;
        public GameObject jp;
        public GameObject th;
        public GameObject hi;
        /// <summary>
        /// The @ prefix lets the C# keyword in serve as the field name; Awake matches this slot
        /// against Strings.Language.IN.
        /// </summary>
        public GameObject @in;
        public GameObject ms;
        public GameObject ar;
        public GameObject cz;
    }
    /// <summary>
    /// One movable object with an optional target marker per language. Only the markers' world
    /// positions are used, so their rotation and scale have no effect on item.
    /// </summary>
    [System.Serializable]
    public class MoveItem
    {
        public Transform item;
        public Transform posEN;
        public Transform posTR;
        public Transform posES;
        public Transform posPT;
        public Transform posDE;
        public Transform posFR;
        public Transform posIT;
        public Transform posRU;
        public Transform posCNS;
        public Transform posVN;
        public Transform posCNT;
        public Transform posKR;
        public Transform posPL;
        public Transform posJP;
        public Transform posTH;
        public Transform posHI;
        public Transform posIN;
        public Transform posMS;
        public Transform posAR;
        public Transform posCZ;
    }

    /// <summary>
    /// Awake runs before any Start on objects loaded with this scene, so the variants and positions
    /// are settled before those Start methods run.
    /// </summary>
    private void Awake()
    {
        // A null array is skipped, and an empty one just runs no iterations.
        if (activateItems != null)
        {
            foreach (ActivateItem item in activateItems)
            {
                // Each line sets its slot active exactly when its language is current, so for
                // curLang DE only de ends up active and the other assigned slots are turned off.
                // If one GameObject is assigned to two slots, the later line wins, so it stays off
                // unless the later slot's language is current.
                if (item.en != null) item.en.SetActive(Strings.curLang == Strings.Language.EN);
                if (item.tr != null) item.tr.SetActive(Strings.curLang == Strings.Language.TR);
                if (item.es != null) item.es.SetActive(Strings.curLang == Strings.Language.ES);
                if (item.pt != null) item.pt.SetActive(Strings.curLang == Strings.Language.PT);
                if (item.de != null) item.de.SetActive(Strings.curLang == Strings.Language.DE);
                if (item.fr != null) item.fr.SetActive(Strings.curLang == Strings.Language.FR);
                if (item.it != null) item.it.SetActive(Strings.curLang == Strings.Language.IT);
                if (item.ru != null) item.ru.SetActive(Strings.curLang == Strings.Language.RU);
                if (item.cns != null) item.cns.SetActive(Strings.curLang == Strings.Language.CNS);
                if (item.vt != null) item.vt.SetActive(Strings.curLang == Strings.Language.VN);
                if (item.cnt != null) item.cnt.SetActive(Strings.curLang == Strings.Language.CNT);
                if (item.kr != null) item.kr.SetActive(Strings.curLang == Strings.Language.KR);
                if (item.pl != null) item.pl.SetActive(Strings.curLang == Strings.Language.PL);
                if (item.jp != null) item.jp.SetActive(Strings.curLang == Strings.Language.JP);
                if (item.th != null) item.th.SetActive(Strings.curLang == Strings.Language.TH);
                if (item.hi != null) item.hi.SetActive(Strings.curLang == Strings.Language.HI);
                if (item.@in != null) item.@in.SetActive(Strings.curLang == Strings.Language.IN);
                if (item.ms != null) item.ms.SetActive(Strings.curLang == Strings.Language.MS);
                if (item.ar != null) item.ar.SetActive(Strings.curLang == Strings.Language.AR);
                if (item.cz != null) item.cz.SetActive(Strings.curLang == Strings.Language.CZ);
            }
        }

        if (moveItems != null)
        {
            foreach (MoveItem item in moveItems)
            {
                // The else-if chain picks at most one marker. When the current language's marker
                // is null, the remaining conditions test other languages and fail, so item keeps
                // its scene position. For curLang FR with posFR set, item moves to posFR.position
                // and every other marker is ignored.
                if (Strings.curLang == Strings.Language.EN && item.posEN != null) item.item.position = item.posEN.position;
                else if (Strings.curLang == Strings.Language.TR && item.posTR != null) item.item.position = item.posTR.position;
                else if (Strings.curLang == Strings.Language.ES && item.posES != null) item.item.position = item.posES.position;
                else if (Strings.curLang == Strings.Language.PT && item.posPT != null) item.item.position = item.posPT.position;
                else if (Strings.curLang == Strings.Language.DE && item.posDE != null) item.item.position = item.posDE.position;
                else if (Strings.curLang == Strings.Language.FR && item.posFR != null) item.item.position = item.posFR.position;
                else if (Strings.curLang == Strings.Language.IT && item.posIT != null) item.item.position = item.posIT.position;
                else if (Strings.curLang == Strings.Language.RU && item.posRU != null) item.item.position = item.posRU.position;
                else if (Strings.curLang == Strings.Language.CNS && item.posCNS != null) item.item.position = item.posCNS.position;
                else if (Strings.curLang == Strings.Language.VN && item.posVN != null) item.item.position = item.posVN.position;
                else if (Strings.curLang == Strings.Language.CNT && item.posCNT != null) item.item.position = item.posCNT.position;
                else if (Strings.curLang == Strings.Language.KR && item.posKR != null) item.item.position = item.posKR.position;
                else if (Strings.curLang == Strings.Language.PL && item.posPL != null) item.item.position = item.posPL.position;
                else if (Strings.curLang == Strings.Language.JP && item.posJP != null) item.item.position = item.posJP.position;
                else if (Strings.curLang == Strings.Language.TH && item.posTH != null) item.item.position = item.posTH.position;
                else if (Strings.curLang == Strings.Language.HI && item.posHI != null) item.item.position = item.posHI.position;
                else if (Strings.curLang == Strings.Language.IN && item.posIN != null) item.item.position = item.posIN.position;
                else if (Strings.curLang == Strings.Language.MS && item.posMS != null) item.item.position = item.posMS.position;
                else if (Strings.curLang == Strings.Language.AR && item.posAR != null) item.item.position = item.posAR.position;
                else if (Strings.curLang == Strings.Language.CZ && item.posCZ != null) item.item.position = item.posCZ.position;
            }
        }
    }
}
