// Stand-in for Xam.Plugins.Settings (not served here): string settings kept in settings.json beside the program,
// so that they outlive the process as Android's preferences do.
using System;
using System.Collections.Generic;
using System.IO;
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
		public static ISettings Current { get; } = new FileSettings();
	}

	class FileSettings : ISettings
	{
		static readonly string path = Path.Combine(AppContext.BaseDirectory, "settings.json");

		Dictionary<string, string> Load()
		{
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		public string GetValueOrDefault(string key, string defaultValue)
		{
			lock (path)
				return Load().TryGetValue(key, out var value) ? value : defaultValue;
		}

		public bool AddOrUpdateValue(string key, string value)
		{
			lock (path)
			{
				var values = Load();
				values[key] = value;
				File.WriteAllText(path, JsonSerializer.Serialize(values));
			}
			return true;
		}
	}
}
