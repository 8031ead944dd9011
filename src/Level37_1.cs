/*
 * Holding the pointer down plays this object's sound and fades its first child image to
 * transparent over two seconds. Letting go first stops the sound, restores the image and cancels
 * the fade. A fade that completes spawns the correct prefab on the parent, calls WinOnDestroyed on
 * it and hides this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level37_1 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private AudioSource AS;
    private void Start()
    {
        AS = GetComponent<AudioSource>();
        image = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!AS.isPlaying)
        {
            AS.Play();
        }

        fadeTween = image.DOColor(new Color(1f, 1f, 1f, 0f), 2f).OnComplete(() =>
        {
            var x = Instantiate(GameManager.instance.correctPrefab, transform.parent.position, Quaternion.identity,
                transform.parent);
            x.WinOnDestroyed();
            gameObject.SetActive(false);
        });
    }

    private UnityEngine.UI.Image image;
    private Tween fadeTween;

    public void OnPointerUp(PointerEventData eventData)
    {
        if (AS.isPlaying)
        {
            AS.Stop();
        }

        image.color = Color.white;

        fadeTween?.Kill();
    }
}
