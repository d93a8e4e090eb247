/*
 * Drives the whole app through Phone.Run. Each run feeds it text commands such as "tap", "tab",
 * "date", "refresh" and "ok", one per line, and the tests check the text the device wrote. Screens
 * in the output are separated by "----" lines. Phone.LastScreen narrows an assertion to the final
 * screen. Assertions on the whole output also cover earlier screens and device events such as
 * [video], [audio] and [browser] lines. The expected titles and countdowns come from TestData,
 * whose tics sit at offsets from the current time, so dates are built at run time with Day.
 */
namespace CalsaNix.Tests;

/// <summary>One test for each thing the app does, run from the device launcher as a user runs it.</summary>
public class AppTests
{
    /// <summary>
    /// Formats a date offset from today in the yyyy-MM-dd form that the "date" command takes;
    /// Day(40) is the date forty days from today.
    /// </summary>
    private static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

    [Fact]
    public void StartShowsTheFourTabsFromTheResources()
    {
        var screen = Phone.Run("");

        // The tab bar puts the selected tab in brackets, so Agenda is selected when the app
        // starts.
        Assert.Contains("[Agenda] | Radio | News | Settings", screen);
    }

    [Fact]
    public void AgendaShowsTheTicsAroundTodayWithTheirCountdownAndTheCentralOneMarked()
    {
        var screen = Phone.LastScreen(Phone.Run(""));

        // General audience, dated today, is the central tic, with neighbours on both sides: Vigil
        // ten days back, Choir evening and Midnight Mass ahead. Epiphany, forty days out, falls
        // outside the window shown.
        Assert.Contains("  Vigil | ", screen);
        // The central row starts with "*" and prints DateTime.Today in en-US date and time format,
        // followed by its countdown text.
        Assert.Contains("  * | General audience | " + DateTime.Today.ToString(new System.Globalization.CultureInfo("en-US")) + " | Live", screen);
        Assert.Contains("  Choir evening | ", screen);
        // Choir evening starts 1 day, 5 hours and 1 minute after the data was written, so the
        // countdown still reads 1 day and 5 hours when the screen is drawn.
        Assert.Contains(" | 1 days and 5 hours to live", screen);
        Assert.Contains("  Midnight Mass | ", screen);
        Assert.DoesNotContain("Epiphany", screen);
    }

    [Fact]
    public void AgendaSearchShowsTheTicsAroundThePickedDate()
    {
        var output = Phone.Run("tap Search\ndate " + Day(40));

        // The output shows today's date at the date prompt before the typed date is applied.
        Assert.Contains("! date " + Day(0), output);
        var screen = Phone.LastScreen(output);
        // Picking day +40 makes Epiphany the central tic, and General audience is then too far
        // back to be listed.
        Assert.Contains("* | Epiphany", screen);
        Assert.Contains("Candlemas", screen);
        Assert.DoesNotContain("General audience", screen);
    }

    [Fact]
    public void TicDetailShowsTheButtonsThatTheTicHas()
    {
        var output = Phone.Run("tap General audience");
        var live = Phone.LastScreen(output);
        // Each Phone.Run starts a fresh app process, so the past tic is checked in a run of its
        // own.
        var past = Phone.LastScreen(Phone.Run("tap Advent Sunday"));

        // The buttons follow the tic flags in TestData: General audience has HasVideoLive, while
        // Advent Sunday has HasOnDemand and HasArticles.
        Assert.Contains("[Watch live]", live);
        Assert.DoesNotContain("[Watch on demand]", live);
        Assert.DoesNotContain("[Related articles]", live);
        Assert.Contains("Advent Sunday", past);
        Assert.Contains("[Watch on demand]", past);
        Assert.Contains("[Related articles]", past);
        Assert.DoesNotContain("[Watch live]", past);
    }

    [Fact]
    public void WatchPlaysTheLiveStreamOrTheTicsOnDemandVideo()
    {
        Assert.Contains("[video] " + TestData.LiveUrl, Phone.Run("tap General audience\ntap Watch live"));
        // This is the OnDemandUrl that TestData gives tic T2.
        Assert.Contains("[video] http://vod.example/T2.mp4", Phone.Run("tap Advent Sunday\ntap Watch on demand"));
    }

    [Fact]
    public void RelatedArticlesAreGroupedByLanguageAndOpenInTheBrowser()
    {
        var output = Phone.Run("tap Advent Sunday\ntap Related articles\ntap Inizia");

        // The article with Language "en" falls under English, and the "it" article falls under
        // Other languages; tapping "Inizia" opens that article's Url.
        Assert.Contains("-- English --\n  Advent begins | FenleFen | ", output);
        Assert.Contains("-- Other languages --\n  Inizia l'Avvento | fenranor.va | ", output);
        Assert.Contains("[browser] http://articles.example/it", output);
    }

    [Fact]
    public void RadioPlaysOneChannelAtATimeAndOpensItsSchedule()
    {
        // Channel Two is tapped twice, which pauses it. Tapping "Talk", Channel One's description,
        // opens the schedule with channel=1.
        var output = Phone.Run("tab Radio\ntap Channel One\ntap Channel Two\ntap Channel Two\ntap Talk");

        Assert.Contains("[audio] playing http://radio.example/one.mp3\n", output);
        // After switching to Channel Two, only that channel carries the ♪ mark.
        Assert.Contains("[audio] playing http://radio.example/two.mp3\n----\nAgenda | [Radio] | News | Settings\n# Radio\n  [Channel One] | Talk\n  [Channel Two] | Music | ♪\n", output);
        Assert.Contains("[audio] paused\n", output);
        Assert.Contains("[browser] http://www.radio-station.example/mobile/palinWeb.asp?channel=1&language=en&device=Android", output);
    }

    [Fact]
    public void NewsAreGroupedNewestFirstAndRefreshed()
    {
        var screen = Phone.LastScreen(Phone.Run("tab News\nrefresh"));

        // The texts must appear in ascending positions, so top news come before others and the
        // later-dated top story comes first. A missing text gives -1, which breaks the ascending
        // order; order[0] >= 0 catches a missing first header.
        var order = new[] { "-- Top news --", "New top story", "Old top story", "-- Others --", "Other story" }.Select(t => screen.IndexOf(t, StringComparison.Ordinal)).ToList();
        Assert.True(order[0] >= 0 && order.SequenceEqual(order.Order()), screen);
        Assert.DoesNotContain("(refreshing)", screen);
    }

    [Fact]
    public void SettingsChangeTheLanguageAndTheTabsReloadInIt()
    {
        var output = Phone.Run("tab Settings\ntap Change language\ntap Italian\ntap Done\ntab News\ntab Agenda");

        // At one point the language list shows English marked with ">" as the current language.
        Assert.Contains("# Language  [Done]\n  Italian\n> English\n", output);
        Assert.Contains("# Settings\nLanguage\nitaliano\n", output);
        Assert.Contains("-- In evidenza --\n  Notizia | ", output);
        Assert.Contains("* | Udienza generale | ", Phone.LastScreen(output));
    }

    [Fact]
    public void AlertsFromTheViewModelsShowOnThePageAndClose()
    {
        // Under the de_DE locale the run shows the load-data alert. The two "ok" lines close the
        // alerts, so the final screen has no "! " line.
        var output = Phone.Run("ok\nok", locale: "de_DE.UTF-8");

        Assert.Contains("! Radio Mellano: The data could not be loaded.  [OK]", output);
        Assert.DoesNotContain("! ", Phone.LastScreen(output));
    }

    [Fact]
    public void WebPageLoadsItsUrlAndIsNotBusyOnceLoaded()
    {
        var output = Phone.Run("tab News\ntap Other story");

        // Tapping a news item opens its UrlArticolo in the browser. The following screen shows the
        // page header "# " with nothing after it.
        Assert.Contains("[browser] http://news.example/3\n----\nAgenda | Radio | [News] | Settings\n# \n", output);
    }
}
