// Stand-in for the Plugin.FirebasePushNotification package: the token and notification events; the host (the phone) raises them.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) { Token = token; }
        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) { Data = data; }
        public IDictionary<string, object> Data { get; }
    }

    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);
    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);

    /// <summary>
    /// Only the three events are here; the plugin's interface also carries the token and topic
    /// subscriptions.
    /// </summary>
    public interface IFirebasePushNotification
    {
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        event FirebasePushNotificationDataEventHandler OnNotificationOpened;
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new FirebasePushNotificationManager();
    }

    public class FirebasePushNotificationManager : IFirebasePushNotification
    {
        public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        public event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        public event FirebasePushNotificationDataEventHandler OnNotificationOpened;

        static FirebasePushNotificationManager Instance => (FirebasePushNotificationManager)CrossFirebasePushNotification.Current;

        public static void RaiseTokenRefresh(string token) =>
            Instance.OnTokenRefresh?.Invoke(Instance, new FirebasePushNotificationTokenEventArgs(token));

        public static void RaiseNotificationReceived(IDictionary<string, object> data) =>
            Instance.OnNotificationReceived?.Invoke(Instance, new FirebasePushNotificationDataEventArgs(data));

        public static void RaiseNotificationOpened(IDictionary<string, object> data) =>
            Instance.OnNotificationOpened?.Invoke(Instance, new FirebasePushNotificationDataEventArgs(data));
    }
}
