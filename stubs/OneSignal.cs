// Stand-in for the OneSignal push service, which can't be had here: it keeps the handlers and the
// display option that the game registers, and no notification ever arrives.
using UnityEngine;

public class OSNotificationPayload
{
    public string body;
}

public class OSNotification
{
    public OSNotificationPayload payload;
}

public class OSNotificationOpenedResult
{
    public OSNotification notification;
}

public static class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public delegate void NotificationReceived(OSNotification notification);

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    /// <summary>What EndInit registered; null until then.</summary>
    public static Builder Registered { get; private set; }

    public class Builder
    {
        public string appId;
        public string projectNumber;
        public NotificationReceived notificationReceived;
        public NotificationOpened notificationOpened;
        public OSInFocusDisplayOption inFocusDisplay;

        public Builder HandleNotificationReceived(NotificationReceived handler)
        {
            notificationReceived = handler;
            return this;
        }

        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            notificationOpened = handler;
            return this;
        }

        public Builder InFocusDisplaying(OSInFocusDisplayOption display)
        {
            inFocusDisplay = display;
            return this;
        }

        public void EndInit()
        {
            // EndInit here only records the builder and logs the app id. The real SDK's EndInit
            // starts the OneSignal service with these settings.
            Registered = this;
            Debug.Log("OneSignal registered " + appId);
        }
    }

    public static Builder StartInit(string appId, string googleProjectNumber)
    {
        return new Builder { appId = appId, projectNumber = googleProjectNumber };
    }

    internal static void Reset()
    {
        Registered = null;
    }
}
