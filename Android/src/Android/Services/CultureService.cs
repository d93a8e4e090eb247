/*
 * Sets the calling thread's UI culture, which resource lookups on that thread use when they are
 * given no culture of their own.
 */
using System.Globalization;
using System.Threading;
using CalsaNix.Droid.Services;
using CalsaNix.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(CultureService))]

namespace CalsaNix.Droid.Services
{
	public class CultureService : ICultureService
	{
		public void SetUICulture(CultureInfo culture)
		{
			Thread.CurrentThread.CurrentUICulture = culture;
		}
	}
}
