/*
 * Asset pairing a level's code name with its scene, created from the asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LevelData", menuName = "LevelData", order = 1)]
public class LevelData : ScriptableObject
{
    public string codeName;
    public SceneReference scene;
}
