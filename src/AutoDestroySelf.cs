/*
 * Destroys its GameObject after a delay scheduled through WaitAndDo, then fires listeners added
 * with the chainable methods. Start reads the delay only once, so SetTime affects it only if
 * called before Start runs.
 */
using UnityEngine;
using UnityEngine.Events;

public class AutoDestroySelf : MonoBehaviour
{
    public float afterSeconds = 3f;
    private UnityEvent OnDestroyedEvent = new UnityEvent();

    [SerializeField] private bool fetchTimeFromConstants;

    private float afterFinalValue
    {
        get
        {
            // With this flag set, the delay is a fixed 1 second and afterSeconds is ignored;
            // SetTime clears the flag.
            if (fetchTimeFromConstants)
                return 1;

            return afterSeconds;
        }
    }

    private void Start()
    {
        this.WaitAndDo(afterFinalValue, () =>
        {
            Destroy(gameObject);

            // Unity defers Destroy to the end of the frame, so the listeners still run on this
            // call.
            OnDestroyedEvent?.Invoke();
        });
    }

    /// <summary>
    /// The handler is picked when this is called: WeeklyManager's when this is a weekly level,
    /// otherwise GameManager.instance's.
    /// </summary>
    public AutoDestroySelf WinOnDestroyed()
    {
        if (WeeklyManager.IsThisWeeklyLevel())
            OnDestroyedEvent.AddListener(WeeklyManager.LevelPassed);
        else
            OnDestroyedEvent.AddListener(GameManager.instance.LevelPassed);

        return this;
    }

    public AutoDestroySelf OnDestroyed(UnityAction action)
    {
        OnDestroyedEvent.AddListener(action);
        return this;
    }

    public AutoDestroySelf SetTime(float time)
    {
        fetchTimeFromConstants = false;
        afterSeconds = time;

        return this;
    }
}
