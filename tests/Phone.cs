/*
 * Starts the app as separate dotnet processes: one shared web API stub serving TestData's JSON,
 * and a new launcher process for each Run. Run passes the API URL, a settings file path and the
 * locale through environment variables. It then writes the keys followed by "quit" to standard
 * input and returns all standard output, asserting exit code 0.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace CalsaNix.Tests;

/// <summary>Starts the app as a user does: the web API stand-in with the tests' data, and MainActivity on the device launcher.</summary>
public static class Phone
{
    /// <summary>
    /// Lazy lets every test in the process share one stub, which is started only when a Run without
    /// a webApi override first needs it.
    /// </summary>
    private static readonly Lazy<string> WebApi = new(StartWebApi);

    /// <summary>Runs the app with the keys given (one per line) and returns what the device wrote.</summary>
    public static string Run(string keys, string settingsFile = null, string locale = "en_US.UTF-8", string webApi = null)
    {
        var start = Start("stubs/Android/Launcher", "Launcher.dll");
        start.RedirectStandardInput = true;
        start.Environment["CALSANIX_WEBAPI_URL"] = webApi ?? WebApi.Value;
        // A new settings file per run keeps a chosen language from carrying over into other tests,
        // unless a caller passes the same path, as the restart test does.
        start.Environment["PLUGIN_SETTINGS_FILE"] = settingsFile ?? NewSettingsFile();
        start.Environment["LANG"] = locale;
        using var process = Process.Start(start);
        process.StandardInput.Write(keys + "\nquit\n");
        process.StandardInput.Close();
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // child while the test waits for it.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // The output is the assertion message, so a failing run shows what the device wrote.
        Assert.True(process.ExitCode == 0, output);
        return output;
    }

    /// <summary>The last screen that the device showed.</summary>
    public static string LastScreen(string output) => output.Substring(output.LastIndexOf("----", StringComparison.Ordinal));

    public static string NewSettingsFile() => Path.Combine(Path.GetTempPath(), "calsanix-tests-" + Guid.NewGuid() + ".json");

    /// <summary>
    /// Binding port 0 lets the OS pick a free port; the listener then stops, so nothing listens at
    /// the returned URL until a stub is started there.
    /// </summary>
    public static string ClosedPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://127.0.0.1:" + port + "/";
    }

    /// <summary>
    /// Swaps tests/bin for the project's bin in the test binary path, so the stubs must be built
    /// with the same configuration and layout as the tests.
    /// </summary>
    private static ProcessStartInfo Start(string project, string dll) =>
        new("dotnet", new[] { Path.Combine(AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine(project, "bin")), dll) })
        {
            RedirectStandardOutput = true
        };

    private static string StartWebApi()
    {
        var data = Path.Combine(Path.GetTempPath(), "calsanix-tests-" + Guid.NewGuid() + ".json");
        File.WriteAllText(data, TestData.Json());
        var url = ClosedPort();
        var start = Start("stubs/WebApi", "WebApi.dll");
        start.ArgumentList.Add("--urls=" + url);
        start.ArgumentList.Add("--data=" + data);
        var process = Process.Start(start);
        // Kills the stub when the test process exits, since it runs as a separate process.
        AppDomain.CurrentDomain.ProcessExit += (sender, args) => process.Kill();
        using var client = new HttpClient();
        // Polls api/languages up to 100 times at 100 ms, about ten seconds in all. Wait wraps a
        // failed request in AggregateException, which triggers the next try.
        for (var i = 0; i < 100; i++)
        {
            try
            {
                client.GetStringAsync(url + "api/languages").Wait();
                return url;
            }
            catch (AggregateException)
            {
                Thread.Sleep(100);
            }
        }
        throw new TimeoutException("The web API stand-in did not start.");
    }
}
