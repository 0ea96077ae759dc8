using UnityEngine;

public class OneSignalScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Notifications received while the app is in focus are shown as system notifications and
        // not as in-app alerts.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER").
        HandleNotificationReceived(HandleNotificationReceived).
        HandleNotificationOpened(HandleNotificationOpened).
        InFocusDisplaying(OneSignal.OSInFocusDisplayOption.Notification).
        EndInit();
    }

    // Gets called when a notification is received.
    private static void HandleNotificationReceived(OSNotification notification)
    {
        // The body is read into a local and then not used anywhere.
        OSNotificationPayload payload = notification.payload;
        string message = payload.body;
    }

    // Gets called when the player opens the notification.
    public static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    // Update is called once per frame
    void Update () {
	
	}
}
