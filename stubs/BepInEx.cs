// Stand-in for the BepInEx IL2CPP loader's plug-in API: the plug-in attribute and base class,
// the log source that the loader prints, and the settings file with its entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// The version stays the given text here; BepInEx parses it into a version object.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; this.Name = Name; this.Version = Version; }

        public string GUID { get; }

        public string Name { get; }

        public string Version { get; }
    }
}

namespace BepInEx.Logging
{
    [Flags]
    public enum LogLevel { None = 0, Fatal = 1, Error = 2, Warning = 4, Message = 8, Info = 16, Debug = 32, All = 63 }

    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(object data, LogLevel level, ManualLogSource source) { Data = data; Level = level; Source = source; }

        public object Data { get; }

        public LogLevel Level { get; }

        public ManualLogSource Source { get; }

        public override string ToString() => $"[{Level,-7}:{Source.SourceName,10}] {Data}";
    }

    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public string SourceName { get; }

        public event EventHandler<LogEventArgs> LogEvent;

        public void Log(LogLevel level, object data) => LogEvent?.Invoke(this, new LogEventArgs(data, level, this));

        public void LogMessage(object data) => Log(LogLevel.Message, data);
    }
}

namespace BepInEx.Unity.IL2CPP
{
    using BepInEx.Logging;
    using Il2CppInterop.Runtime.InteropTypes;

    public abstract class BasePlugin
    {
        private static GameObject manager;

        protected BasePlugin() => Log = new ManualLogSource(GetType().GetCustomAttributes(typeof(BepInPlugin), false).OfType<BepInPlugin>().FirstOrDefault()?.Name ?? GetType().Name);

        public ManualLogSource Log { get; }

        public abstract void Load();

        /// <summary>Adds the component to the loader's one object that survives scene loads.</summary>
        public T AddComponent<T>() where T : Il2CppObjectBase
        {
            if (manager == null)
            {
                manager = new GameObject("BepInEx_Manager") { hideFlags = HideFlags.HideAndDontSave };
                UnityEngine.Object.DontDestroyOnLoad(manager);
            }
            // Adds the type directly, where the BepInEx loader first registers the plug-in's type
            // with the Il2Cpp class injector and only then adds it.
            return (T)(object)manager.AddComponent(typeof(T));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        private readonly ConfigFile file;
        private T value;

        internal ConfigEntry(ConfigFile file, T value) { this.file = file; this.value = value; }

        /// <summary>Setting a value saves the file.</summary>
        public T Value
        {
            get => value;
            // Saves on every set, even when the value is unchanged, and raises no SettingChanged
            // event; BepInEx returns early on an unchanged value and otherwise raises the event
            // before it saves.
            set { this.value = value; file.Save(); }
        }

        public override string ToString() => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>A settings file of [Section] headers and Key = Value lines.</summary>
    public class ConfigFile
    {
        private readonly Dictionary<(string, string), object> entries = new();
        private readonly Dictionary<(string, string), string> loaded = new();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            ConfigFilePath = configPath;
            string section = "";
            if (File.Exists(configPath))
                foreach (string line in File.ReadAllLines(configPath).Select(l => l.Trim()))
                {
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        section = line[1..^1];
                    else if (line.Contains('=') && !line.StartsWith("#"))
                        loaded[(section, line[..line.IndexOf('=')].Trim())] = line[(line.IndexOf('=') + 1)..].Trim();
                }
            if (saveOnInit)
                Save();
        }

        public string ConfigFilePath { get; }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue)
        {
            if (entries.TryGetValue((section, key), out object existing))
                return (ConfigEntry<T>)existing;
            T value = loaded.TryGetValue((section, key), out string text)
                ? (T)Convert.ChangeType(text, typeof(T), System.Globalization.CultureInfo.InvariantCulture)
                : defaultValue;
            var entry = new ConfigEntry<T>(this, value);
            entries[(section, key)] = entry;
            return entry;
        }

        public void Save()
        {
            var all = new Dictionary<(string, string), string>(loaded);
            foreach (var e in entries)
                all[e.Key] = e.Value.ToString();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ConfigFilePath)));
            File.WriteAllLines(ConfigFilePath, all.GroupBy(e => e.Key.Item1)
                .SelectMany(g => new[] { $"[{g.Key}]" }.Concat(g.Select(e => $"{e.Key.Item2} = {e.Value}")).Append("")));
        }
    }
}
