/*
 * Serializable holder for a scene path that converts implicitly to string, so it can go wherever a
 * scene path string is expected.
 */
using UnityEngine;

[System.Serializable]
public class SceneReference : ISerializationCallbackReceiver
{
    [SerializeField]
    private string scenePath = string.Empty;

    public string ScenePath
    {
        get
        {
            return scenePath;
        }
        set
        {
            scenePath = value;
        }
    }

    public static implicit operator string(SceneReference sceneReference)
    {
        return sceneReference.ScenePath;
    }

    public void OnBeforeSerialize()
    {
    }

    public void OnAfterDeserialize()
    {
    }
}
