using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Small helpers the scripts call on engine types.
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// Runs the action after the given seconds, as a coroutine of the behaviour; the returned
    /// Coroutine can be stopped before it runs.
    /// </summary>
    public static Coroutine WaitAndDo(this MonoBehaviour behaviour, float seconds, Action action)
    {
        return behaviour.StartCoroutine(WaitAndDoRoutine(seconds, action));
    }

    private static IEnumerator WaitAndDoRoutine(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }

    /// <summary>
    /// Hides this object and shows the replacement in its place.
    /// </summary>
    public static void ReplaceWith(this GameObject current, GameObject replacement)
    {
        current.SetActive(false);
        replacement.SetActive(true);
    }

    /// <summary>
    /// Plays the clip through the AudioManager; an unassigned clip plays nothing.
    /// </summary>
    public static void Play(this AudioClip clip, float volume = 1)
    {
        if (clip == null || AudioManager.instance == null) return;
        AudioManager.instance.Play(clip, volume);
    }

    /// <summary>
    /// Brings an angle into (-180, 180]: 270 gives -90.
    /// </summary>
    public static float ClampAngle_180(this float angle)
    {
        angle %= 360;
        if (angle > 180) angle -= 360;
        else if (angle <= -180) angle += 360;
        return angle;
    }

    /// <summary>
    /// Turns a screen point into the canvas's own coordinates, where its children's anchored
    /// positions live.
    /// </summary>
    public static Vector2 ScreenToCanvasPoint(this Vector2 screenPoint, RectTransform canvas)
    {
        return canvas.InverseTransformPoint(screenPoint);
    }

    /// <summary>
    /// A copy of the color with the named channels replaced: color.Set(a: 0.5f).
    /// </summary>
    public static Color Set(this Color color, float? r = null, float? g = null, float? b = null, float? a = null)
    {
        return new Color(r ?? color.r, g ?? color.g, b ?? color.b, a ?? color.a);
    }

    /// <summary>
    /// The vector turned counterclockwise by the given degrees: right turned by 90 is up.
    /// </summary>
    public static Vector2 Rotate(this Vector2 v, float degrees)
    {
        float rad = degrees * Mathf.Deg2Rad;
        float sin = Mathf.Sin(rad), cos = Mathf.Cos(rad);
        return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
    }

    /// <summary>
    /// The unit vector at the given angle, counterclockwise from right: 90 gives up.
    /// </summary>
    public static Vector2 DegreeToVector2(float degrees)
    {
        return Vector2.right.Rotate(degrees);
    }

    /// <summary>
    /// Adds a listener that removes itself after its first call.
    /// </summary>
    public static void AddListenerOnce(this UnityEvent unityEvent, UnityAction action)
    {
        UnityAction once = null;
        once = () =>
        {
            unityEvent.RemoveListener(once);
            action();
        };
        unityEvent.AddListener(once);
    }

    /// <summary>
    /// Brings an angle into [0, 360): -90 gives 270.
    /// </summary>
    public static float ClampAngle0360(this float angle)
    {
        angle %= 360;
        if (angle < 0) angle += 360;
        return angle;
    }

    /// <summary>
    /// Remaps a value from one range to another, as Mathf2.MapValue does.
    /// </summary>
    public static float Map(this float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return Mathf2.MapValue(value, fromMin, fromMax, toMin, toMax);
    }

    /// <summary>
    /// Puts the list in a random order, in place.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }

    /// <summary>
    /// Remaps a value onto the reversed range: fromMin gives toMax and fromMax gives toMin.
    /// </summary>
    public static float MapInverse(this float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return Mathf2.MapValue(value, fromMin, fromMax, toMax, toMin);
    }

    /// <summary>
    /// A copy of the vector with the named components replaced: position.Set(y: 0).
    /// </summary>
    public static Vector2 Set(this Vector2 v, float? x = null, float? y = null)
    {
        return new Vector2(x ?? v.x, y ?? v.y);
    }

    public static Vector3 Set(this Vector3 v, float? x = null, float? y = null, float? z = null)
    {
        return new Vector3(x ?? v.x, y ?? v.y, z ?? v.z);
    }
}
