/*
 * Routes alert requests from non-page code to a page through MessagingCenter under a fixed key. A
 * page calls RegisterAlertService to subscribe, and DisplayAlertMessage later publishes from
 * Application.Current. The page shows the alert with localized texts and passes the user's choice
 * to an optional callback. Messages sent before any page registers reach no one.
 */
using System;
using Xamarin.Forms;
using CalsaNix.Resources;

namespace CalsaNix.Helpers
{
    public static class PageHelper
    {
        const string ShowAlertKey = "Xamarin.Forms.Pelmerel.ShowAlert";


        public static void RegisterAlertService(this Page target)
        {
            // The page is the subscriber and Application.Current the only accepted sender,
            // matching what DisplayAlertMessage sends from.
            MessagingCenter.Subscribe<Application, DisplayAlertMessage>(target, ShowAlertKey, async (sender, message) =>
            {
                string title = AppResources.MessageTitle;
                string accept = AppResources.Ok;
                string cancel = AppResources.Cancel;

                // Stays true for the one-button alert, so callbacks get true whenever no Accept
                // text was given.
                bool result = true;
                if (!String.IsNullOrEmpty(message.Accept))
                {
                    // The result is true when the user taps the message's Accept text, false for
                    // the localized cancel.
                    result = await target.DisplayAlert(title, message.Message, message.Accept, cancel);
                }
                else
                {
                    await target.DisplayAlert(title, message.Message, accept);
                }
                if (message.OnCompleted != null)
                    message.OnCompleted(result);
            }, Application.Current);
        }


        public static void DisplayAlertMessage(string message, Action<bool> callback = null, string title = null,
            string accept = null, string cancel = null)
        {
            var alert = new DisplayAlertMessage() { Title = title, Message = message, Accept = accept, Cancel = cancel };

            if (callback != null)
                alert.OnCompleted = callback;

            MessagingCenter.Send(Application.Current, ShowAlertKey, alert);
        }
    }
}
