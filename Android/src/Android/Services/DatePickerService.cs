/*
 * Shows Android's date picker opened on the last picked date, or on today if none was picked; when
 * the user sets a date, it is stored in SelectedDate and SelectedDateEventHandler is raised.
 */
using System;
using Android.App;
using CalsaNix.Droid.Services;
using CalsaNix.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(DatePickerService))]

namespace CalsaNix.Droid.Services
{
	public class DatePickerService : IDatePickerService
	{
		public DateTime? SelectedDate { get; private set; }

		public event EventHandler<EventArgs> SelectedDateEventHandler;

		public void ShowDialog(string title, Color headerBackgroundColor, Color headerForeGroundColor)
		{
			var date = SelectedDate ?? DateTime.Today;
			// Android counts months from 0, so March (3) is passed as 2.
			var dialog = new DatePickerDialog(Forms.Context, OnDateSet, date.Year, date.Month - 1, date.Day);
			dialog.Show();
		}

		private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
		{
			SelectedDate = e.Date;
			SelectedDateEventHandler?.Invoke(this, EventArgs.Empty);
		}
	}
}
