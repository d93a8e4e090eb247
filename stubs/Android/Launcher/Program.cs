// Stand-in for the Android device (Android can't run here). It does what Android does for the app and no more:
// starts the activity marked MainLauncher, runs the app on one UI thread with its own SynchronizationContext (the main looper),
// sends Appearing to the page that comes on screen, loads what a WebView is given, and, once the queued work is done,
// writes the screen as text. Then it reads a key line from standard input:
// tab NAME | tap TEXT | refresh | back | date YYYY-MM-DD | ok | cancel | quit
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

var looper = new Looper();
SynchronizationContext.SetSynchronizationContext(looper);
var locale = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('.')[0].Replace('_', '-');
CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture =
    CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault(c => c.Name == locale) ?? new CultureInfo("en-US");

var alerts = new List<AlertArguments>();
MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) => alerts.Add(alert));

var activityType = Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(Assembly.LoadFrom)
    .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Activity).Assembly.GetName().Name))
    .SelectMany(a => a.GetTypes()).Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
var activity = (FormsApplicationActivity)Activator.CreateInstance(activityType);
looper.Post(_ => activityType.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { new Bundle() }), null);

Page shown = null;
var loaded = new HashSet<WebViewSource>();
var tappable = new List<(int Order, string Text, Action Tap)>();
while (true)
{
    Settle();
    Console.WriteLine("----");
    foreach (var line in Screen())
        Console.WriteLine(line);
    var key = Console.ReadLine()?.Trim();
    if (key == null || key == "quit")
        break;
    var space = key.IndexOf(' ');
    var (command, argument) = space < 0 ? (key, "") : (key.Substring(0, space), key.Substring(space + 1).Trim());
    Action press = command switch
    {
        "tab" when Tabs().Children.FirstOrDefault(c => Has(c.Title, argument)) is { } tab => () => Tabs().CurrentPage = tab,
        "tap" => tappable.OrderBy(t => t.Order).FirstOrDefault(t => Has(t.Text, argument)).Tap,
        "refresh" when Views(Current()).OfType<ListView>().FirstOrDefault(l => l.IsPullToRefreshEnabled) is { } list => list.SendRefreshing,
        "back" => () => Back(),
        "date" when DatePickerDialog.Showing != null && DateTime.TryParseExact(argument, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            => () => DatePickerDialog.Showing.Answer(date),
        "ok" or "cancel" when alerts.Count > 0 => () => Answer(command == "ok"),
        _ => null
    };
    if (press == null)
        Console.WriteLine("? " + key);
    else
        looper.Post(_ => press(), null);
}

// Runs the queued work; then a page that came on screen appears, and a WebView loads its new source, until all is still.
void Settle()
{
    while (true)
    {
        looper.RunUntilIdle(() => alerts.Count > 0 || DatePickerDialog.Showing != null);
        var page = Current();
        if (page != shown)
        {
            shown = page;
            looper.Post(_ => page.SendAppearing(), null);
            continue;
        }
        var web = Views(page).OfType<WebView>().FirstOrDefault(w => w.Source != null && loaded.Add(w.Source));
        if (web == null)
            return;
        var url = ((UrlWebViewSource)web.Source).Url;
        looper.Post(_ => web.SendNavigating(new WebNavigatingEventArgs(url)), null);
        looper.Post(_ => Console.WriteLine("[browser] " + url), null);
        looper.Post(_ => web.SendNavigated(new WebNavigatedEventArgs(url)), null);
    }
}

TabbedPage Tabs() => (TabbedPage)((FormsApplicationActivity)activity).Application.MainPage;

Page Current()
{
    var page = Tabs().Navigation.ModalStack.LastOrDefault() ?? Tabs();
    while (page is TabbedPage || page is NavigationPage)
        page = page is TabbedPage tabs ? tabs.CurrentPage : ((NavigationPage)page).CurrentPage;
    return page;
}

void Back()
{
    if (Tabs().Navigation.ModalStack.Count > 0)
        Tabs().Navigation.PopModalAsync(true);
    else if (Tabs().CurrentPage is NavigationPage { StackDepth: > 1 } navigation)
        navigation.Navigation.PopAsync();
}

void Answer(bool accept)
{
    alerts[0].SetResult(accept);
    alerts.RemoveAt(0);
}

static bool Has(string text, string part) => text != null && text.Contains(part, StringComparison.CurrentCultureIgnoreCase);

static IEnumerable<Element> Views(Element element) =>
    new[] { element }.Concat(element is ListView ? Enumerable.Empty<Element>() : element.LogicalChildren.SelectMany(Views));

IEnumerable<string> Screen()
{
    tappable.Clear();
    var page = Current();
    if (Tabs().Navigation.ModalStack.Count == 0)
        yield return string.Join(" | ", Tabs().Children.Select(c => c == Tabs().CurrentPage ? "[" + c.Title + "]" : c.Title));
    foreach (var item in page.ToolbarItems)
        tappable.Add((1, item.Text, item.Activate));
    yield return "# " + page.Title + string.Concat(page.ToolbarItems.Select(t => "  [" + t.Text + "]")) + (page.IsBusy ? "  (busy)" : "");
    foreach (var line in Texts(page))
        yield return line;
    foreach (var alert in alerts.Take(1))
        yield return "! " + alert.Title + ": " + alert.Message + "  [" + (alert.Accept ?? alert.Cancel) + "]" + (alert.Accept != null ? "  [" + alert.Cancel + "]" : "");
    if (DatePickerDialog.Showing != null)
        yield return "! date " + DatePickerDialog.Showing.Date.ToString("yyyy-MM-dd");
}

// The texts that an element shows: labels, buttons, and the rows of lists under their group headers.
IEnumerable<string> Texts(Element element)
{
    if (element is VisualElement { IsVisible: false })
        yield break;
    if (element is Label label && !string.IsNullOrEmpty(label.Text))
        yield return label.Text;
    else if (element is Button button)
    {
        tappable.Add((0, button.Text, button.SendClicked));
        yield return "[" + button.Text + "]";
    }
    else if (element is ListView list)
    {
        foreach (var (group, items) in list.Groups())
        {
            if (group != null)
                yield return "-- " + list.GroupName(group) + " --";
            foreach (var item in items)
            {
                var row = (list.SelectedItem == item ? "> " : "  ") + string.Join(" | ", Texts(list.CellFor(item)));
                tappable.Add((2, row, () => list.SendItemTapped(group, item)));
                yield return row;
            }
        }
        if (list.IsRefreshing)
            yield return "(refreshing)";
    }
    else
        foreach (var line in element.LogicalChildren.SelectMany(Texts))
            yield return line;
}

/// <summary>The UI thread's looper: runs posted work in order, and counts the async void methods under way.</summary>
sealed class Looper : SynchronizationContext
{
    private readonly BlockingCollection<(SendOrPostCallback Callback, object State)> _queue = new();
    private int _running;

    public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

    public override void OperationStarted() => Interlocked.Increment(ref _running);

    public override void OperationCompleted() => Interlocked.Decrement(ref _running);

    /// <summary>Runs the queued work until none is queued and none is under way, but what waits for the user.</summary>
    public void RunUntilIdle(Func<bool> waitingForUser)
    {
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (DateTime.UtcNow < deadline)
        {
            if (_queue.TryTake(out var work, 10))
                work.Callback(work.State);
            else if (_running == 0 || waitingForUser())
                return;
        }
    }
}
