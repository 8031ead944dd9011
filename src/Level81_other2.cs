/*
 * Fills in a division puzzle. A Player-tagged contact removes the 8 token and an Enemy-tagged
 * contact removes the 2 token. Each removal plays a snap sound and shows a partial equation.
 * Whichever removal comes second shows the full equation and schedules the win after 1.5 seconds,
 * so the order does not matter.
 */
using TMPro;
using UnityEngine;

public class Level81_other2 : MonoBehaviour
{
    public AudioClip snapSound;
    public TextMeshProUGUI q;
    public TriggerEmitter _8,_2;
    bool _8touched, _2touched;
    // Start is called before the first frame update
    void Start()
    {
        _8.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Player"))
            {
                // Deactivating the token stops its trigger events, so each flag is set only once
                // and only one handler schedules the win.
                _8.gameObject.SetActive(false);
                snapSound.Play();
                
                _8touched = true;
                if (_2touched)
                {
                    q.text = "8 / 2 = 4";
                    this.WaitAndDo(1.5f, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }else q.text = "8 / Y = 4";
            }
        });
        
        _2.OnTriggerEnter2d.AddListener((coll) =>
        {
            if (coll.CompareTag("Enemy"))
            {
                _2.gameObject.SetActive(false);
                snapSound.Play();
                
                _2touched = true;
                if (_8touched)
                {
                    q.text = "8 / 2 = 4";
                    this.WaitAndDo(1.5f, () =>
                    {
                        Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
                    });
                }else q.text = "X / 2 = 4";
            }
        });
    }
}
