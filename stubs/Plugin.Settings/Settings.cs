// Stand-in for Xam.Plugins.Settings (not served here): string settings kept in a JSON file, so that they last between runs.
// The file is PLUGIN_SETTINGS_FILE when that is set, else Plugin.Settings/settings.json in the user's local application data.
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> Settings = new(() => new FileSettings(
            Environment.GetEnvironmentVariable("PLUGIN_SETTINGS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Plugin.Settings", "settings.json")));

        public static ISettings Current => Settings.Value;
    }

    internal sealed class FileSettings : ISettings
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values;

        public FileSettings(string path)
        {
            _path = Path.GetFullPath(path);
            _values = File.Exists(_path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path)) : new();
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            return _values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            _values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(_values));
            return true;
        }
    }
}
