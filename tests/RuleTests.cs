/*
 * Checks the rules behind the screens: the countdown converter directly, against tics built in
 * memory, and the agenda edge case, load failure and saved language through full app runs.
 */
using CalsaNix.Models;
using CalsaNix.Resources;
using CalsaNix.ViewModels;
using System.Globalization;

namespace CalsaNix.Tests;

/// <summary>The rules that the app's screens rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Rows give hours to start, the live flag, the status and the expected text. 0.008 hours,
    /// about 29 seconds, with a live video gives "Waiting for live". 2*24+0.5 gives "2 days"
    /// because a zero hour part is dropped. 3+0.5/60 leaves only seconds, so it shows as "3 hours".
    /// The small fractions keep each value above its boundary while the test runs.
    /// </summary>
    [Theory]
    [InlineData(0.008, true, null, "Waiting for live")]
    [InlineData(-1, false, 2, "Live")]
    [InlineData(3 * 24 + 1.01, false, null, "3 days to live")]
    [InlineData(24 + 5.02, false, null, "1 days and 5 hours to live")]
    [InlineData(2 * 24 + 0.5, false, null, "2 days to live")]
    [InlineData(3 + 20.5 / 60, false, null, "3 hours and 20 minutes to live")]
    [InlineData(3 + 0.5 / 60, false, null, "3 hours to live")]
    [InlineData(45.5 / 60, false, null, "45 minutes to live")]
    public void CountdownTextFollowsTheTimeToLive(double hours, bool hasVideoLive, int? status, string expected)
    {
        // The invariant culture makes the texts come from the default resources whatever the
        // machine's locale is.
        AppResources.Culture = CultureInfo.InvariantCulture;
        var tic = new TicModel { DateStart = DateTime.Now.AddHours(hours), HasVideoLive = hasVideoLive, Status = status };

        var text = new FenranorTicCountdownToTextConverter().Convert(new TicCellViewModel(tic), typeof(string), null, CultureInfo.InvariantCulture);

        Assert.Equal(expected, text);
    }

    [Fact]
    public void AgendaWithFewerThanFourTicsShowsThemWithNoCentralMark()
    {
        // Around day 61 fewer than four tics are listed, so none is marked central.
        var screen = Phone.LastScreen(Phone.Run("tap Search\ndate " + DateTime.Today.AddDays(61).ToString("yyyy-MM-dd")));

        Assert.Contains("  Midnight Mass | ", screen);
        Assert.Contains("  Candlemas | ", screen);
        Assert.DoesNotContain("* |", screen);
    }

    [Fact]
    public void FailedWebApiCallGivesTheLoadDataErrorAlert()
    {
        // ClosedPort returns a URL with no listener, so every call to the web API fails.
        var screen = Phone.LastScreen(Phone.Run("", webApi: Phone.ClosedPort()));

        Assert.Contains("! Radio Mellano: The data could not be loaded.  [OK]", screen);
    }

    [Fact]
    public void ChosenLanguageLastsAfterARestart()
    {
        // Both runs share this file, so the second process reads the Italian choice saved by the
        // first.
        var settings = Phone.NewSettingsFile();
        Phone.Run("tab Settings\ntap Change language\ntap Italian\ntap Done", settings);

        var screen = Phone.LastScreen(Phone.Run("tab Impostazioni", settings));

        Assert.Contains("Agenda | Radio | Notizie | [Impostazioni]\n# Impostazioni\nLingua\nitaliano\n", screen);
    }
}
