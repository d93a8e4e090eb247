/*
 * Static app settings: the chosen UI language persists through the settings plugin, while stream,
 * Web API and image addresses are fixed values.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace CalsaNix.Helpers
{
    public static class Settings
    {
        private const string CurrentLanguageSettingsKey = "settings_key";
        private static ISettings AppSettings => CrossSettings.Current;

        public static string CurrentLanguage
        {
            get
            {
                // Used until a language is stored, e.g. "it" on a device with an Italian culture.
                var defaultValue = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
                return AppSettings.GetValueOrDefault(CurrentLanguageSettingsKey, defaultValue);
            }
            set
            {
                // Same key the getter reads, so later reads return this value rather than the
                // device default.
                AppSettings.AddOrUpdateValue(CurrentLanguageSettingsKey, value);
            }
        }

        #region "Events"

        public static string LiveVideoUrl { get { return "http://live-stream.example/live/stream3.isml/Manifest(format=m3u8-aapl).m3u8"; } }

        #endregion

        #region "Web API"

        /// <summary>
        /// CALSANIX_WEBAPI_URL, when set, replaces the built-in base address.
        /// </summary>
        public static string WebApiBaseUrl { get { return System.Environment.GetEnvironmentVariable("CALSANIX_WEBAPI_URL") ?? "http://webapi.radio-station.example/"; } }

        #endregion

        #region "TIC URL"

        public static string ImageBaseUrl { get { return "http://archive.example/fototic/"; } }

        #endregion
    }
}
