/*
 * Records in PlayerPrefs that the game is completed, and cancels every scheduled notification.
 */
using UnityEngine;

public class Level999 : MonoBehaviour {
    public GameObject crossPromo;
    void Start() {
        PlayerPrefs.SetInt("game_completed",1);
        NotificationController.CancelAllNotifications();
    }
}
