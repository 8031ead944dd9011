// Data class of the Simple Android Notifications plug-in, kept beside its replacement.
namespace Assets.SimpleAndroidNotifications {
    /// <summary>
    /// Holds a notification id with its string payload.
    /// </summary>
    public class NotificationCallback {

        public int Id;
        public string Data;

    }
}
