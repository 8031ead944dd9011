/*
 * Declares an empty MonoBehaviour with no members.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Level79_Items : MonoBehaviour
{

}
