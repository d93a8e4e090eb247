/*
 * Builds the JSON that the web API stub serves: two languages, nine tics, two radio channels, news
 * and related articles, with titles in English and Italian. Tic times are offsets from
 * DateTime.Now, except General audience at DateTime.Today, and are taken when Json runs. Json runs
 * once, when the stub starts, so AppTests countdowns are measured from that moment. News and
 * article dates are fixed strings; the news tests rely only on their order.
 */
namespace CalsaNix.Tests;

/// <summary>The tests' own data for the web API stand-in, with tics placed around the time the tests run.</summary>
public static class TestData
{
    /// <summary>
    /// AppTests expects the live player to open this URL for General audience.
    /// </summary>
    public const string LiveUrl = "http://live-stream.example/live/stream3.isml/Manifest(format=m3u8-aapl).m3u8";

    public static string Json()
    {
        var now = DateTime.Now;
        // The $$ raw string keeps single braces as JSON and interpolates {{...}}. The "s" format
        // writes a sortable date with no zone, and the end is the start plus one hour. Extra is
        // inserted raw inside the object, so it must begin with a comma.
        string Tic(int id, string en, string it, DateTime start, string extra = "") =>
            $$"""{"Id":{{id}},"Code":"T{{id}}","Title":{"en":"{{en}}","it":"{{it}}"},"DateStart":"{{start:s}}","DateEnd":"{{start.AddHours(1):s}}"{{extra}}}""";
        // Tic codes are "T" plus the id, so the related articles' TicCode T2 ties them to Advent
        // Sunday. The extra minute on Choir evening keeps its countdown above 1 day and 5 hours.
        return $$"""
        {"languages":[{"IdLanguage":1,"Code":"it"},{"IdLanguage":2,"Code":"en"}],
        "tics":[
        {{Tic(1, "Vigil", "Veglia", now.AddDays(-10))}},
        {{Tic(2, "Advent Sunday", "Domenica di Avvento", now.AddDays(-5), ",\"HasOnDemand\":true,\"OnDemandUrl\":\"http://vod.example/T2.mp4\",\"HasArticles\":true")}},
        {{Tic(3, "Organ concert", "Concerto d'organo", now.AddDays(-2))}},
        {{Tic(4, "General audience", "Udienza generale", DateTime.Today, ",\"Status\":2,\"HasVideoLive\":true")}},
        {{Tic(5, "Choir evening", "Serata corale", now.AddDays(1).AddHours(5).AddMinutes(1))}},
        {{Tic(6, "Christmas concert", "Concerto di Natale", now.AddDays(3).AddHours(5))}},
        {{Tic(7, "Midnight Mass", "Messa della notte", now.AddDays(8))}},
        {{Tic(8, "Epiphany", "Epifania", now.AddDays(40))}},
        {{Tic(9, "Candlemas", "Candelora", now.AddDays(60))}}],
        "radioChannels":[
        {"IdRadioChannel":1,"IdContent":3,"ViewIndex":1,"Name":{"en":"Channel One","it":"Canale Uno"},"Description":{"en":"Talk","it":"Parlato"},"Source":"http://radio.example/one.mp3"},
        {"IdRadioChannel":2,"IdContent":3,"ViewIndex":2,"Name":{"en":"Channel Two","it":"Canale Due"},"Description":{"en":"Music","it":"Musica"},"Source":"http://radio.example/two.mp3"}],
        "news":[
        {"Data":"2026-12-01T10:00:00","Titolo":"Old top story","CodLingua":"en","InEvidenza":true,"UrlArticolo":"http://news.example/1"},
        {"Data":"2026-12-09T10:00:00","Titolo":"New top story","CodLingua":"en","InEvidenza":true,"UrlArticolo":"http://news.example/2"},
        {"Data":"2026-12-05T10:00:00","Titolo":"Other story","CodLingua":"en","UrlArticolo":"http://news.example/3"},
        {"Data":"2026-12-05T10:00:00","Titolo":"Notizia","CodLingua":"it","InEvidenza":true,"UrlArticolo":"http://news.example/4"}],
        "relatedArticles":[
        {"TicCode":"T2","Source":"RV","Title":"Advent begins","Date":"2026-12-05","Url":"http://articles.example/en","Language":"en"},
        {"TicCode":"T2","Source":"VA","Title":"Inizia l'Avvento","Date":"2026-12-05","Url":"http://articles.example/it","Language":"it"}]}
        """;
    }
}
