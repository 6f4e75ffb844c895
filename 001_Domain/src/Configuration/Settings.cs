/*
 * Holds the user's runtime settings as a property-changed model: account details, window
 * placement, hint timing, preferences, a process blacklist, and the pause and deactivate state
 * that decides whether the tool is active. A pause is stored as a UTC end time and read back
 * against the injected time provider, so IsActive, IsPausedForOneHour and PausedUntil are
 * recomputed on every read. Pausing and deactivating publish a PausedStatistic through the event
 * publisher. The blacklist is kept both as a hash set for lookup and as an observable collection
 * exposed read-only for binding, and add and remove update both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Domain.Common;
using Domain.Statistics;
using Library.Events;
using Library.Scheduling;

namespace Domain.Configuration
{
    public class Settings : ModelBase, ICopySettingsStatus
    {
        /// <summary>
        /// Bounds in milliseconds used by GetValidDisplayHintTime.
        /// </summary>
        public static readonly uint MinimumHintDisplayTime = 2000;
        public static readonly uint DefaultHintDisplayTime = 6000; // In milliseconds.
        public static readonly uint MaximumHintDisplayTime = 10000;

        private readonly HashSet<ProcessInfo> processBlacklistHashSet;
        private readonly IEventPublisher events;
        private readonly ObservableCollection<ProcessInfo> processBlacklist;
        private readonly ITimeProvider timeProvider;

        private bool deactivatedUntilRestart;
        private string downloadFolder;
        private uint hintDisplayTime;
        private bool isHintVisible;
        private bool isDirectTranslationActive;
        private bool isPrivacyOn;
        private DateTimeOffset? pausedUntil;
        private string preferredTargetLanguage;
        private string userEMail;
        private int userId;
        private string userName;
        private string userToken;
        private Rectangle? position;
        private bool isMinimized;
        private UserPreferences userPreferences = new UserPreferences();

        public Settings(IEventPublisher events, IEnumerable<ProcessInfo> processBlacklist, ITimeProvider timeProvider)
        {
            this.events = events;
            this.timeProvider = timeProvider;

            IsDirectTranslationActive = true;
            HintDisplayTime = DefaultHintDisplayTime;
            processBlacklistHashSet = new HashSet<ProcessInfo>(processBlacklist);
            this.processBlacklist = new ObservableCollection<ProcessInfo>(processBlacklist);
            ProcessBlacklist = new ReadOnlyObservableCollection<ProcessInfo>(this.processBlacklist);
        }

        /// <summary>
        /// Any assignment also sets PausedUntil to now, which leaves no remaining pause. So a
        /// running one-hour pause is dropped when deactivating or reactivating.
        /// </summary>
        public bool DeactivatedUntilRestart {
            get => deactivatedUntilRestart;
            private set
            {
                PausedUntil = timeProvider.Now;
                SetAndRaisePropertyChanged(ref deactivatedUntilRestart, value);
            }
        }
        /// <summary>
        /// Whether a double press of the shortcut opens the translator; true unless turned off.
        /// </summary>
        public bool IsDirectTranslationActive {
            get => isDirectTranslationActive;
            set => SetAndRaisePropertyChanged(ref isDirectTranslationActive, value);
        }

        public string DownloadFolder {
            get => downloadFolder;
            set {
                // Null, empty or whitespace values are ignored, and the previous folder is kept.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    SetAndRaisePropertyChanged(ref downloadFolder, value);
                }
            }
        }

        public uint HintDisplayTime {
            get => hintDisplayTime;
            set => SetAndRaisePropertyChanged(ref hintDisplayTime, value);
        }

        /// <summary>
        /// The hint display time converted to a TimeSpan.
        /// </summary>
        public TimeSpan HintDisplayTimeSpan => TimeSpan.FromMilliseconds(hintDisplayTime);

        /// <summary>
        /// True only when no pause time remains and the tool is not deactivated.
        /// </summary>
        public bool IsActive => (!PausedUntil.HasValue && !DeactivatedUntilRestart);

        public bool IsHintVisible {
            get => isHintVisible;
            set => SetAndRaisePropertyChanged(ref isHintVisible, value);
        }

        /// <summary>
        /// Deactivation takes precedence: a pause that is still running counts only while the tool
        /// is not deactivated.
        /// </summary>
        public bool IsPausedForOneHour => (PausedUntil.HasValue && (PausedUntil.Value > timeProvider.Now)) && !DeactivatedUntilRestart;

        public bool IsPrivacyOn {
            get => isPrivacyOn;
            set => SetAndRaisePropertyChanged(ref isPrivacyOn, value);
        }

        /// <summary>
        /// The getter rebuilds the end time from the remaining span, so an expired pause reads as
        /// null. The setter stores UTC and turns null into DateTimeOffset.MinValue. For example,
        /// PauseOneHour at 10:00 stores 11:00. At 10:20 this property returns 11:00, and from 11:00
        /// on it returns null, so IsActive turns true unless the tool is deactivated.
        /// </summary>
        public DateTimeOffset? PausedUntil {
            get => (RemainingPause > TimeSpan.Zero) ? timeProvider.Now + RemainingPause : (DateTimeOffset?)null;
            private set {
                pausedUntil = value?.ToUniversalTime() ?? DateTimeOffset.MinValue.ToUniversalTime();
                RaisePropertyChanged(nameof(PausedUntil));
            }
        }

        public string PreferredTargetLanguage {
            get => preferredTargetLanguage;
            set => SetAndRaisePropertyChanged(ref preferredTargetLanguage, value);
        }

        public ReadOnlyObservableCollection<ProcessInfo> ProcessBlacklist { get; }

        /// <summary>
        /// Zero once the stored end time is at or before now, including the MinValue placeholder.
        /// </summary>
        private TimeSpan RemainingPause => (pausedUntil.HasValue && ((pausedUntil.Value - timeProvider.Now) > TimeSpan.Zero)) ? (pausedUntil.Value - timeProvider.Now) : TimeSpan.Zero;

        public string UserEMail {
            get => userEMail;
            set => SetAndRaisePropertyChanged(ref userEMail, value);
        }

        public int UserId {
            get => userId;
            set => SetAndRaisePropertyChanged(ref userId, value);
        }

        public string UserName {
            get => userName;
            set => SetAndRaisePropertyChanged(ref userName, value);
        }

        public string UserToken {
            get => userToken;
            set => SetAndRaisePropertyChanged(ref userToken, value);
        }

        public Rectangle? Position {
            get => position;
            set => SetAndRaisePropertyChanged(ref position, value);
        }

        public bool IsMinimized {
            get => isMinimized;
            set => SetAndRaisePropertyChanged(ref isMinimized, value);
        }

        public UserPreferences UserPreferences
        {
            get => userPreferences;
            // A null assignment is replaced by fresh defaults, so the getter never returns null.
            set => SetAndRaisePropertyChanged(ref userPreferences, value ?? new UserPreferences());
        }

        public bool AddProcessToBlacklist(ProcessInfo processInfo)
        {
            // Only processes whose IsCurrentProcess flag is set are accepted, and duplicates by
            // name and display name are rejected. The return value tells whether the list changed.
            if (processInfo.IsCurrentProcess && !processBlacklistHashSet.Contains(processInfo))
            {
                processBlacklist.Add(processInfo);
                processBlacklistHashSet.Add(processInfo);

                return true;
            }

            return false;
        }

        public void DeactivateUntilRestart()
        {
            DeactivatedUntilRestart = true;

            // This statistic carries no Duration, so it reports zero, unlike the one-hour pause.
            events.Publish(new PausedStatistic());
        }

        /// <summary>
        /// Clamps a value into the minimum-to-maximum range; the HintDisplayTime setter itself does
        /// not clamp. For example, 500 gives 2000, 15000 gives 10000, and 6000 stays 6000.
        /// </summary>
        public static uint GetValidDisplayHintTime(uint hintDisplayTime)
        {
            if (hintDisplayTime < MinimumHintDisplayTime)
            {
                return MinimumHintDisplayTime;
            }
            else if (hintDisplayTime > MaximumHintDisplayTime)
            {
                return MaximumHintDisplayTime;
            }

            return hintDisplayTime;
        }

        public bool IsProcessBlacklisted(ProcessInfo processInfo)
        {
            return processBlacklistHashSet.Contains(processInfo);
        }

        public void PauseOneHour()
        {
            var pausedFor = TimeSpan.FromHours(1);
            PausedUntil = timeProvider.Now + pausedFor;

            events.Publish(new PausedStatistic { Duration = pausedFor });
        }

        public void Reactivate()
        {
            // Clears the pause first; the DeactivatedUntilRestart setter then sets PausedUntil to
            // now.
            PausedUntil = DateTime.MinValue.ToUniversalTime();
            DeactivatedUntilRestart = false;
        }

        public bool RemoveProcessFromBlacklist(ProcessInfo processInfo)
        {
            // Lookup uses ProcessInfo equality, so an entry with the same names but a different
            // path is also removed.
            if (processBlacklistHashSet.Contains(processInfo))
            {
                processBlacklist.Remove(processInfo);
                processBlacklistHashSet.Remove(processInfo);

                return true;
            }

            return false;
        }

        public void SetPreferredTargetLanguage(string languageKey)
        {
            PreferredTargetLanguage = languageKey;
        }
    }
}
