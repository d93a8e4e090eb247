using System;
using System.Globalization;
using CalsaNix.Helpers;
using Xamarin.Forms;

namespace CalsaNix.ViewModels
{
	/// <summary>
	/// The FenranorTicCountdownToTextConverter
	/// </summary>
	public class FenranorTicCountdownToTextConverter : IValueConverter
	{
		/// <summary>
		/// The countdown with one component format
		/// </summary>
		private const string CountdownWithOneComponentFormat = "{0} {1} {2}";
		/// <summary>
		/// The countdown with two component format
		/// </summary>
		private const string CountdownWithTwoComponentFormat = "{0} {1} {2} {3} {4} {5}";
		/// <summary>
		/// Converts the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="targetType">Type of the target.</param>
		/// <param name="parameter">The parameter.</param>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var ticCellViewModel = value as TicCellViewModel;
			// Any other bound value shows as empty text.
			if (ticCellViewModel == null)
				return string.Empty;


			// Only the whole days, hours and minutes are used; seconds are dropped.
			var days = ticCellViewModel.TicModel.TimeToLive.Days;
			var hours = ticCellViewModel.TicModel.TimeToLive.Hours;
			var minutes = ticCellViewModel.TicModel.TimeToLive.Minutes;


			// The coming-live and live states take precedence over any countdown.
			if (ticCellViewModel.IsComingLive)
				return Resources.AppResources.Agenda_AppBar_WaitingLive;

			if (ticCellViewModel.IsLive)
				return Resources.AppResources.Agenda_Live;

			//Tic is not live along 2 day

			if (days > 2) // more than 2 days
				return String.Format(CountdownWithOneComponentFormat, days, Resources.AppResources.Days, Resources.AppResources.Agenda_ToLive);

			//Tic is not live in the next days -> if arrived here we expect that days <= 2

			if (days > 0 && days <= 2) // only 2 days -> if we have hours to live
			{
				// Zero hours shows days alone, e.g. 2 days 0 hours 45 minutes shows "2 days"; more
				// than 2 days always shows days alone.
				if (hours > 0) // show days and hours to live
				{
					return String.Format(CountdownWithTwoComponentFormat, days, Resources.AppResources.Days, Resources.AppResources.And, hours, Resources.AppResources.Hours, Resources.AppResources.Agenda_ToLive);

				}
				return String.Format(CountdownWithOneComponentFormat, days, Resources.AppResources.Days, Resources.AppResources.Agenda_ToLive);
			}

			//Tic is not live in the next hours -> days = 0

			if (hours > 0) // only to hours -> if we have minutes to live
			{
				// Zero minutes shows hours alone, e.g. 3 hours 0 minutes 50 seconds shows "3
				// hours".
				if (minutes > 0) // show hours and minutes to live
				{
					return String.Format(CountdownWithTwoComponentFormat, hours, Resources.AppResources.Hours, Resources.AppResources.And, minutes, Resources.AppResources.Minutes, Resources.AppResources.Agenda_ToLive);
				}
				// Under an hour reaches the last line, which shows 0 minutes when less than a
				// minute remains; a negative TimeToLive also ends there.
				return String.Format(CountdownWithOneComponentFormat, hours, Resources.AppResources.Hours, Resources.AppResources.Agenda_ToLive);
			}

			//Tic is not live in the next minutes -> days = 0 and hours = 0;


			return String.Format(CountdownWithOneComponentFormat, minutes, Resources.AppResources.Minutes, Resources.AppResources.Agenda_ToLive);

		}

		/// <summary>
		/// Converts the back.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="targetType">Type of the target.</param>
		/// <param name="parameter">The parameter.</param>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		/// <exception cref="System.NotImplementedException"></exception>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Conversion is one-way; converting back always throws.
			throw new NotImplementedException();
		}

	}
}
