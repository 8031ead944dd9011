/*
 * Shows the current level number as its own label. On the first trigger contact, it rewrites the
 * question text, hides the label and spawns the correct marker at the parent 1.5 s later.
 */
using TMPro;
using UnityEngine;


public class Level49_50 : MonoBehaviour {
    public AudioClip sound;
    public TextMeshProUGUI q;

    private bool over;

    void Start() {
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
        text.text = (GameManager.instance.currentLevel).ToString();
        // Russian uses a dedicated bold font taken from GameManager.
        if (Strings.curLang == Strings.Language.RU) text.font = GameManager.instance.fontsBold[Strings.Language.RU];
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (over) return;
        over = true;
        AudioManager.instance.Play(sound);
        // Argument 1 is the level and argument 0 is the level plus 10, so at level 49 this reads
        // "1000  +  4950  =  5950".
        q.text = string.Format("1000  +  {1}50  =  {0}50", GameManager.instance.currentLevel + 10, GameManager.instance.currentLevel); //dont localize
        #pragma warning disable CS0618 // Type or member is obsolete
        GetComponent<TextMeshProUGUI>().enabled = false;
		#pragma warning restore CS0618 // Type or member is obsolete
        this.WaitAndDo(1.5f, () => {
            Instantiate(GameManager.instance.correctPrefab, transform.parent.position, Quaternion.identity, transform.parent).WinOnDestroyed();
        });
    }
}
