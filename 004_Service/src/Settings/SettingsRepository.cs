/*
 * Loads the shared settings object lazily from a JSON file and writes it back on demand. The first
 * GetSettings reads the file, or starts from defaults when there is none. Later calls return that
 * same instance, so callers change it in place and then call SaveSettings. Saving reflects over
 * the properties that have public setters and writes the process blacklist separately as an array
 * of plain objects. Loading reverses that split. I/O, JSON and cast errors surface as
 * RepositoryException.
 */
using System;
using System.IO;
using System.Linq;
using Domain.Configuration;
using Library.Events;
using Library.Scheduling;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Repository.Contracts.Exceptions;
using Repository.Contracts.Interfaces;

namespace Service.Settings
{
    /// <summary>
    /// Keeps the one shared Settings as JSON in settings.json: every setting with a public setter,
    /// the user preferences among them, and the exclusion list.
    /// </summary>
    public sealed class SettingsRepository : ISettingsRepository
    {
        /// <summary>
        /// The blacklist is stored under the property's own name.
        /// </summary>
        private const string blacklistName = nameof(Domain.Configuration.Settings.ProcessBlacklist);
        private readonly IEventPublisher events;
        private readonly ITimeProvider timeProvider;
        private readonly string filePath;
        private Domain.Configuration.Settings settings;

        public SettingsRepository(IEventPublisher events, ITimeProvider timeProvider, string folder = null)
        {
            this.events = events ?? throw new ArgumentNullException(nameof(events));
            this.timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));
            Folder = folder ?? DefaultFolder;
            filePath = Path.Combine(Folder, "settings.json");
        }

        /// <summary>
        /// Translator in the user's application-data folder.
        /// </summary>
        public static string DefaultFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Translator");

        public string Folder { get; }

        public bool IsInitialized => settings != null;

        public Domain.Configuration.Settings GetSettings()
        {
            // Caches only a successful load; if Load throws, nothing is cached and the next call
            // reads the file again.
            return settings ?? (settings = Load());
        }

        public void SaveSettings()
        {
            // Goes through GetSettings, so a save before any read still has an instance to write.
            var current = GetSettings();
            try
            {
                var json = new JObject();
                foreach (var property in typeof(Domain.Configuration.Settings).GetProperties().Where(p => p.SetMethod?.IsPublic == true))
                {
                    var value = property.GetValue(current);
                    // A null value is written as an explicit JSON null, so the key is still
                    // present; any other value goes through the default serializer.
                    json[property.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                }

                // Assigned after the reflection loop, so if ProcessBlacklist has a public setter,
                // its entry is replaced by this four-field form.
                json[blacklistName] = new JArray(current.ProcessBlacklist.Select(p => new JObject
                {
                    [nameof(ProcessInfo.ProcessName)] = p.ProcessName,
                    [nameof(ProcessInfo.ExeName)] = p.ExeName,
                    [nameof(ProcessInfo.FileName)] = p.FileName,
                    [nameof(ProcessInfo.DisplayName)] = p.DisplayName,
                }));

                // Creates the folder on the first save; it does nothing when the folder already
                // exists.
                Directory.CreateDirectory(Folder);
                File.WriteAllText(filePath, json.ToString());
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
            {
                throw new RepositoryException("The settings could not be saved.", e);
            }
        }

        /// <summary>
        /// The caller has already added the process to the settings; this writes the list.
        /// </summary>
        public void AddProcessToBlacklist(ProcessInfo processInfo) => SaveSettings();

        public void RemoveProcessFromBlacklist(ProcessInfo processInfo) => SaveSettings();

        private Domain.Configuration.Settings Load()
        {
            try
            {
                // A missing file yields an empty object, so every setting keeps its constructor
                // default.
                var json = File.Exists(filePath) ? JObject.Parse(File.ReadAllText(filePath)) : new JObject();
                // An entry that lacks one of the four fields gets null for it.
                var blacklist = (json[blacklistName] as JArray ?? new JArray()).Select(p => new ProcessInfo(
                    (string)p[nameof(ProcessInfo.ProcessName)],
                    (string)p[nameof(ProcessInfo.ExeName)],
                    (string)p[nameof(ProcessInfo.FileName)],
                    (string)p[nameof(ProcessInfo.DisplayName)]));
                // Removed before populating, so the serializer does not try to fill
                // ProcessBlacklist from the raw array.
                json.Remove(blacklistName);

                // The Documents folder is only the default; a saved DownloadFolder overwrites it
                // in the populate step.
                var loaded = new Domain.Configuration.Settings(events, blacklist, timeProvider)
                {
                    DownloadFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                };
                JsonConvert.PopulateObject(json.ToString(), loaded);
                return loaded;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is InvalidCastException || e is ArgumentException)
            {
                throw new RepositoryException("The settings could not be read.", e);
            }
        }
    }
}
