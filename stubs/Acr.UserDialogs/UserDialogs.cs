// Stand-in for the Acr.UserDialogs package: alerts and confirms go to Xamarin.Forms' own DisplayAlert on the main page.
using System;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public class AlertConfig
    {
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
        public Action OnAction { get; set; }
    }

    public class ConfirmConfig
    {
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
        public Action<bool> OnAction { get; set; }
    }

    public interface IUserDialogs
    {
        void Alert(AlertConfig config);
        void Confirm(ConfirmConfig config);
        IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        public void Alert(AlertConfig config)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Application.Current.MainPage.DisplayAlert(null, config.Message, config.OkText);
                config.OnAction?.Invoke();
            });
        }

        /// <summary>
        /// Confirm returns nothing here, unlike Acr.UserDialogs, whose Confirm returns an
        /// IDisposable.
        /// </summary>
        public void Confirm(ConfirmConfig config)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var result = await Application.Current.MainPage.DisplayAlert(null, config.Message, config.OkText, config.CancelText);
                config.OnAction?.Invoke(result);
            });
        }

        // Nothing is drawn while loading; disposing the result ends it.
        public IDisposable Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true)
        {
            return new Done();
        }

        class Done : IDisposable
        {
            public void Dispose() { }
        }
    }
}
