/*
 * Shows a bonus screen where the player picks one of three packs, watches a rewarded ad, then
 * collects coins before moving on to the next level. Start chooses the reward, fills the labels
 * and wires every button. A pack click records which pack was picked and asks GameManager for a
 * rewarded ad. AdWatched is public and reachable through the static instance; it animates the
 * picked pack and later reveals the collect button. Both collect and "no thanks" end in Continue.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BonusPanel : MonoBehaviour
{
    public Button pack1;
    public Button pack2;
    public Button pack3;
    public TextMeshProUGUI noThanksButton;
    public Button collectButton;

    public TextMeshProUGUI[] rewardTextField;

    public static BonusPanel instance;
    bool pack1Clicked;
    bool pack2Clicked;
    bool pack3Clicked;

    int reward;


    bool adWatched;


    void Start()
    {
        instance = this;
        // The key is written on the first visit, so the first visit pays 50 and later visits pick
        // 20, 25 or 30 at about equal odds; for example, Random.value 0.5 gives 25.
        if (PlayerPrefs.HasKey("BonusSceneClaimed"))
        {
            float value = Random.value;

            if (value < 0.33f)
                reward = 20;
            else if (value < 0.66f)
                reward = 25;
            else
                reward = 30;
        }
        else
        {
            PlayerPrefs.SetInt("BonusSceneClaimed", 1);
            reward = 50;
        }

        for (int i = 0; i < rewardTextField.Length; i++)
        {
            rewardTextField[i].text ="x"+ reward.ToString();
        }

        collectButton.gameObject.SetActive(false);
        collectButton.onClick.AddListener(() =>
        {
            collectButton.interactable = false;
            GameManager.instance.coins += reward;
            AudioManager.instance.PlaySound(AudioManager.SoundType.dailyGift);
            // The one-second delay lets the gift sound play before the next level opens.
            this.WaitAndDo(1f, () =>
            {
                Continue();
            });
        });

        noThanksButton.gameObject.SetActive(false);
        // "No thanks" fades in from transparent after two seconds, unless an ad was watched in the
        // meantime.
        this.WaitAndDo(2f, () =>
        {
            if (adWatched)
                return;
            noThanksButton.gameObject.SetActive(true);

            noThanksButton.color = new Color(0f,0f,0f,0f);

            noThanksButton.DOColor(new Color(0f, 0f, 0f, 1f), 0.5f);
        });

        var noThanksButtonButton = noThanksButton.GetComponent<Button>();
        noThanksButtonButton.onClick.AddListener(() =>
        {
            noThanksButtonButton.interactable = false;
            Continue();
        });

        pack1.onClick.AddListener(()=> 
        {
            // Any pack click disables all three packs, so only one flag is set and only one ad is
            // requested.
            pack1.interactable = false;
            pack2.interactable = false;
            pack3.interactable = false;
            pack1Clicked = true;
            GameManager.instance.ShowRewarded(GameManager.RewardedType.normal);
        });
        pack2.onClick.AddListener(() =>
        {
            pack1.interactable = false;
            pack2.interactable = false;
            pack3.interactable = false;
            pack2Clicked = true;
            GameManager.instance.ShowRewarded(GameManager.RewardedType.normal);
        });
        pack3.onClick.AddListener(() =>
        {
            pack1.interactable = false;
            pack2.interactable = false;
            pack3.interactable = false;
            pack3Clicked = true;
            GameManager.instance.ShowRewarded(GameManager.RewardedType.normal);
        });
    }


    public void AdWatched()
    {
        adWatched = true;

        noThanksButton.gameObject.SetActive(false);

        // Only the first set flag is used, checked in the order pack1, pack2, pack3. If none is
        // set, no pack animates but the collect button still appears.
        if (pack1Clicked)
        {
            // Moving the chosen pack to the last sibling draws it above the others. The other two
            // have their Animators disabled before they shrink to zero over half a second.
            pack1.transform.SetAsLastSibling();
            pack1.GetComponent<Animator>().Play("clicked");

            pack2.GetComponent<Animator>().enabled = false;
            pack3.GetComponent<Animator>().enabled = false;

            pack2.transform.DOScale(0, 0.5f);
            pack3.transform.DOScale(0, 0.5f);
        }
        else if (pack2Clicked)
        {
            pack2.transform.SetAsLastSibling();
            pack2.GetComponent<Animator>().Play("clicked");

            pack1.GetComponent<Animator>().enabled = false;
            pack3.GetComponent<Animator>().enabled = false;

            pack1.transform.DOScale(0, 0.5f);
            pack3.transform.DOScale(0, 0.5f);
        }
        else if (pack3Clicked)
        {
            pack3.transform.SetAsLastSibling();
            pack3.GetComponent<Animator>().Play("clicked");

            pack2.GetComponent<Animator>().enabled = false;
            pack1.GetComponent<Animator>().enabled = false;

            pack2.transform.DOScale(0, 0.5f);
            pack1.transform.DOScale(0, 0.5f);
        }


        // The collect button appears 2.5 seconds later and pops from zero to 1.5 scale with an
        // overshoot ease.
        this.WaitAndDo(2.5f, () =>
        {
            collectButton.gameObject.SetActive(true);
            collectButton.transform.localScale = Vector3.zero;
            collectButton.transform.DOScale(1.5f, 0.5f).SetEase(Ease.OutBack);
        });

    }


    void Continue()
    {
        // Both exit paths call this, so either one advances one level from currentLevel.
        GameManager.instance.OpenLevel(GameManager.instance.currentLevel + 1);
    }


    private void OnDestroy()
    {
    }
}
