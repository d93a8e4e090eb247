// Stand-in for the radio station's web API server: serves the sample data of data.json.
// Usage: dotnet WebApi.dll --urls http://127.0.0.1:PORT [--data PATH]
using System.Globalization;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

var dataPath = app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
var data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
JsonNode[] List(string name) => data[name]?.AsArray().ToArray() ?? [];
string Str(JsonNode record, string name) => record[name]?.GetValue<string>() ?? "";
DateTime Date(JsonNode record, string name) =>
    DateTime.Parse(Str(record, name), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

// Copies the record, each language-keyed object becoming its value for the language;
// null when the record has no value of `required` in that language.
JsonObject Localize(JsonNode record, string language, string required)
{
    var copy = record.DeepClone().AsObject();
    if (copy[required] is not JsonObject names || names[language ?? ""] == null) return null;
    foreach (var (key, value) in copy.ToList())
        if (value is JsonObject texts) copy[key] = texts[language]?.DeepClone();
    return copy;
}

IResult Json(IEnumerable<JsonNode> records) => Results.Json(new JsonArray(records.ToArray()));

JsonObject[] Tics(string language) => List("tics").Select(t => Localize(t, language, "Title"))
    .Where(t => t != null).OrderBy(t => Date(t, "DateStart")).ToArray();

// direction: only 0 is defined (tics around the date), so any value is treated as 0.
app.MapGet("/api/tics", (string language, int? direction, int? range, string date) =>
{
    var day = DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.Today;
    var tics = Tics(language);
    var center = Array.FindIndex(tics, t => Date(t, "DateStart") >= day);
    if (center < 0) center = tics.Length;
    var r = Math.Max(range ?? 3, 0);
    var from = Math.Max(center - r, 0);
    var to = Math.Min(center + r + 1, tics.Length);
    return Json(tics[from..to]);
});

app.MapGet("/api/tics/{id:int}", (int id, string language) =>
    Tics(language).FirstOrDefault(t => (int)t["Id"] == id) is { } tic ? Results.Json(tic) : Results.NotFound());

app.MapGet("/api/radiochannels", (string language, int? idContent) =>
    Json(List("radioChannels").Where(c => (int?)c["IdContent"] == (idContent ?? 3))
        .Select(c => Localize(c, language, "Name")).Where(c => c != null).OrderBy(c => (int)c["ViewIndex"])));

app.MapGet("/api/news", (string language, bool? topNews, int? maxItems) =>
    Json(List("news").Where(n => Str(n, "CodLingua") == language)
        .Where(n => (topNews ?? true) || n["InEvidenza"]?.GetValue<bool>() != true)
        .OrderByDescending(n => Date(n, "Data")).Take(Math.Max(maxItems ?? 30, 0)).Select(n => n.DeepClone())));

app.MapGet("/api/relatedarticles", (string language, string code) =>
    Json(List("relatedArticles").Where(a => Str(a, "TicCode") == code)
        .Where(a => string.IsNullOrEmpty(language) || Str(a, "Language") == language).Select(a => a.DeepClone())));

app.MapGet("/api/languages", () => Json(List("languages").Select(l => l.DeepClone())));

app.Run();
