/*
 * Platform date dialog with header colors; the chosen date is read from SelectedDate when the
 * event fires.
 */
using System;
using Xamarin.Forms;

namespace CalsaNix.Services
{
    public interface IDatePickerService
    {
        void ShowDialog(string title, Color headerBackgroundColor, Color headerForeGroundColor);

        DateTime? SelectedDate { get; }

        event EventHandler<EventArgs> SelectedDateEventHandler;
    }
}
