/*
 * Plays a three-pour sugar scene. The button opens the lid, plays the attached AudioSource and
 * arms the state machine. Update then polls GameManager.orientation each frame. Tilting to
 * LandscapeLeft throws three sugar bodies, and going back to Portrait arms the next pour. The lid
 * sprite steps from kap3 to kap2 to kap1, and the third pour schedules the win one second later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Level81 : MonoBehaviour
{
    public Button openBtn;
    public Image kap;
    public float throwPower = 500;
    public Transform throwPoint;
    public Sprite kap3;
    public Sprite kap2;
    public Sprite kap1;
    public Rigidbody2D sugarPrefab;
    /// <summary>
    /// Starts at Closed, the enum's first member, so Update matches no branch until the button is
    /// pressed.
    /// </summary>
    State state;

    // Start is called before the first frame update
    void Start()
    {
        openBtn.onClick.AddListener(() =>
        {
            openBtn.interactable = false;
            state = State.Waiting1;
            GetComponent<AudioSource>().Play();
            kap.sprite = kap3;
        });
    }

    // Update is called once per frame
    void Update()
    {
        var o = GameManager.orientation;
        // Waiting states advance only on LandscapeLeft and Dropped states only on Portrait.
        // Holding the device in landscape therefore throws once per pour, not once per frame.
        if (state == State.Waiting1 && o == DeviceOrientation.LandscapeLeft)
        {
            state = State.Dropped1;
            kap.sprite = kap2;
            ThrowSugars();
        }else if (state == State.Dropped1 && o == DeviceOrientation.Portrait)
        {
            state = State.Waiting2;
        }else if (state == State.Waiting2 && o == DeviceOrientation.LandscapeLeft)
        {
            state = State.Dropped2;
            kap.sprite = kap1;
            ThrowSugars();
        }else if (state == State.Dropped2 && o == DeviceOrientation.Portrait)
        {
            state = State.Waiting3;
        }else if (state == State.Waiting3 && o == DeviceOrientation.LandscapeLeft)
        {
            // Dropped3 has no outgoing branch, so the win is scheduled exactly once.
            state = State.Dropped3;
            ThrowSugars();
            this.WaitAndDo(1, () =>
            {
                Instantiate(GameManager.instance.correctPrefab, transform).WinOnDestroyed();
            });
        }
    }

    void ThrowSugars()
    {
        // Each call spawns three bodies at throwPoint, parented to this object, at 0, 0.2 and 0.4
        // seconds. Each is pushed along Vector2.left.Rotate with a random integer from -30 to 29,
        // because the integer Random.Range excludes its maximum, and the push is scaled by
        // throwPower.
        Instantiate(sugarPrefab, throwPoint.position, Quaternion.identity, transform).AddForce(Vector2.left.Rotate(UnityEngine.Random.Range(-30, 30)) * throwPower);
        this.WaitAndDo(0.2f, () =>
        {
            Instantiate(sugarPrefab, throwPoint.position, Quaternion.identity, transform).AddForce(Vector2.left.Rotate(UnityEngine.Random.Range(-30, 30)) * throwPower);
        });
        
        this.WaitAndDo(0.4f, () =>
        {
            Instantiate(sugarPrefab, throwPoint.position, Quaternion.identity, transform).AddForce(Vector2.left.Rotate(UnityEngine.Random.Range(-30, 30)) * throwPower);
        });
    }

    public enum State
    {
        Closed,
        Waiting1,
        Dropped1,
        Waiting2,
        Dropped2,
        Waiting3,
        Dropped3
    }
}
