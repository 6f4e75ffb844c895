/*
 * Backs the settings page. It edits the shared Settings object from the repository, persists it,
 * and keeps a live list of other running windowed processes that can be moved to or from the
 * process blacklist. Some setters and every blacklist edit save directly. A one-second timer also
 * calls SaveSettings, which copies the hotkey detector's key and modifiers into the user
 * preferences before writing. A second timer watches a one-hour pause and refreshes the pause
 * properties as it ends. Process lists are built on a background task and merged into the bound
 * collection on the UI dispatcher.
 */
using Domain.Configuration;
using Library.Presentation;
using Library.Scheduling;
using Newtonsoft.Json;
using Repository.Contracts.Exceptions;
using Repository.Contracts.Interfaces;
using Presentation.Contracts.Interfaces;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Presentation.Pages.Settings
{
  using Settings = Domain.Configuration.Settings;

  public class SettingsViewModel : ViewModelBase, ISaveSettings
  {
    /// <summary>
    /// Lead time before a pause ends: the activation timer first fires this long before
    /// PausedUntil.
    /// </summary>
    private static readonly TimeSpan startActivationCheckInterval = TimeSpan.FromSeconds(9);
    /// <summary>
    /// Poll period once the activation timer runs near or past the end of a pause.
    /// </summary>
    private static readonly TimeSpan activationCheckInterval = TimeSpan.FromSeconds(5);

    private readonly int currentProcessId;
    /// <summary>
    /// Mirror of CurrentProcesses used for fast membership checks. The two are changed together,
    /// only through AddToCurrentProcesses and RemoveFromCurrentProcesses.
    /// </summary>
    private readonly HashSet<ProcessInfo> currentProcesses = new HashSet<ProcessInfo>();
    private readonly ILogger logger;
    private readonly Settings settings;
    private readonly ISettingsRepository settingsRepository;
    private readonly IDispatcherTimer startActivationTimer;
    private readonly IDispatcherTimer saveSettingsTimer;
    private readonly IUiDispatcher uiDispatcher;
    private readonly IAutoRunRepository autoRunRepository;
    private readonly ITimeProvider timeProvider;
    private readonly IHotkeyDetector hotkeyDetector;
    private bool isSaveSettingsActive;
    private bool isSaveSettingsError;
    private ProcessInfo selectedProcess;

    public SettingsViewModel(IDispatcherTimerFactory dispatcherTimerFactory,
                             ISettingsRepository settingsRepository,
                             IUiDispatcher uiDispatcher,
                             IAutoRunRepository autoRunRepository,
                             ITimeProvider timeProvider,
                             IHotkeyDetector hotkeyDetector,
                             ILogger logger = null)
    {
      // The factory is only checked here and used below to make both timers; it is not kept.
      _ = dispatcherTimerFactory ?? throw new ArgumentNullException(nameof(dispatcherTimerFactory));
      this.settingsRepository = settingsRepository ?? throw new ArgumentNullException(nameof(settingsRepository));
      this.uiDispatcher = uiDispatcher ?? throw new ArgumentNullException(nameof(uiDispatcher));
      this.autoRunRepository = autoRunRepository ?? throw new ArgumentNullException(nameof(autoRunRepository));
      this.timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));
      this.logger = logger;
      // Not null-checked here, but the ShortcutSettingsViewModel made on the next line throws
      // ArgumentNullException for a null detector.
      this.hotkeyDetector = hotkeyDetector;

      ShortcutSettings = new ShortcutSettingsViewModel(hotkeyDetector);

      // The setters below edit this instance in place, and the repository's parameterless
      // SaveSettings writes it out.
      this.settings = this.settingsRepository.GetSettings();
      this.settings.PropertyChanged += SettingsPropertyChanged;
      // The save indicator starts from whether the repository has been initialized.
      this.IsSaveSettingsActive = this.settingsRepository.IsInitialized;

      this.startActivationTimer = dispatcherTimerFactory.Create(startActivationCheckInterval, StartActivationTimerTick);
      // Each tick of this timer calls SaveSettings. It is started at once and this class never
      // stops it, so saving repeats every second from construction on.
      this.saveSettingsTimer = dispatcherTimerFactory.Create(TimeSpan.FromSeconds(1), SaveSettings);
      this.saveSettingsTimer.Start();

      // Only the id is needed, so the Process handle is disposed at once. The id later keeps this
      // app out of the process list.
      using (Process currentProcess = Process.GetCurrentProcess())
      {
        this.currentProcessId = currentProcess.Id;
      }

      // Starts the first background scan. CurrentProcesses already exists through its initializer,
      // and the result arrives later on the UI dispatcher.
      RefreshCurrentProcessesExecute();

      // Both commands refuse a null parameter through CanExecute, and the execute methods check
      // for null again.
      this.AddSelectedProcessToBlacklist = new SimpleCommand<ProcessInfo>(AddSelectedProcessToBlacklistExecute, processInfo => processInfo != null);
      this.RemoveSelectedProcessFromBlacklist = new SimpleCommand<ProcessInfo>(RemoveSelectedProcessFromBlacklistExecute, processInfo => processInfo != null);
      this.OnIsVisibleChanged = new SimpleCommand<bool>(OnIsVisibleChangedExecute);
      this.RefreshCurrentProcesses = new SimpleCommand(RefreshCurrentProcessesExecute);


      RaisePropertyChanged(nameof(IsDirectTranslationActive));
    }

    public ShortcutSettingsViewModel ShortcutSettings { get; }

    public ObservableCollection<ProcessInfo> CurrentProcesses { get; } = new ObservableCollection<ProcessInfo>();

    public ReadOnlyObservableCollection<ProcessInfo> Blacklist
    {
      get { return this.settings.ProcessBlacklist; }
    }

    public bool IsDirectTranslationActive
    {
      get { return  settings.IsDirectTranslationActive; }
      set
      {
        settings.IsDirectTranslationActive = value;
        // Written at once rather than left to the one-second timer.
        SaveSettings();

        RaisePropertyChanged(nameof(IsDirectTranslationActive));
      }
    }

    public bool IsPausedForOneHour
    {
      get { return  settings.IsPausedForOneHour;}
      set
      {
        // Turning the pause on delegates to Settings.PauseOneHour. Nothing is saved here, so
        // persistence waits for the one-second save timer.
        if (value)
        {
          settings.PauseOneHour();
        }
        else
        {
          // Only if the UI performs a "disable pause" action, reactivate the application.
          // This prevents timing issues between the activation timer after an hour and
          // the application deactivation through the tray icon context menu.
          if (!settings.DeactivatedUntilRestart)
          {
            settings.Reactivate();
          }
        }

        RaisePropertyChanged(nameof(IsPausedForOneHour));
      }
    }

    public bool IsPausedUntilRestart
    {
      get { return this.settings.DeactivatedUntilRestart; }
      set
      {
        if (value)
        {
          this.settings.DeactivateUntilRestart();
        }
        else
        {
          // Clearing the restart pause calls Reactivate unconditionally, unlike the one-hour
          // setter.
          this.settings.Reactivate();
        }

        RaisePropertyChanged(nameof(IsPausedUntilRestart));
        // The one-hour toggle reads the same Settings that DeactivateUntilRestart and Reactivate
        // act on, so it is told to re-read as well.
        RaisePropertyChanged(nameof(IsPausedForOneHour));
      }
    }

    public bool IsAutorunEnabled
    {
      // Asked of the repository on every read, so the value reflects the actual autorun state
      // rather than a cached field.
      get { return this.autoRunRepository.IsAutorunEnabled(); }
      set
      {
        if (value)
        {
          this.autoRunRepository.EnableAutoRun();
        }
        else
        {
          this.autoRunRepository.DisableAutoRun();
        }

        // Raising after the call makes the binding re-read from the repository, which shows the
        // real outcome of enabling or disabling autorun.
        RaisePropertyChanged(nameof(IsAutorunEnabled));
      }
    }

    public bool IsSaveSettingsActive
    {
      get { return this.isSaveSettingsActive; }
      set { SetAndRaisePropertyChanged(ref this.isSaveSettingsActive, value, nameof(IsSaveSettingsActive)); }
    }

    public bool IsSaveSettingsError
    {
      get { return this.isSaveSettingsError; }
      set { SetAndRaisePropertyChanged(ref this.isSaveSettingsError, value, nameof(IsSaveSettingsError)); }
    }

    public SimpleCommand<ProcessInfo> AddSelectedProcessToBlacklist { get; }

    public SimpleCommand<bool> OnIsVisibleChanged { get; }

    public SimpleCommand PauseOneHour { get; }

    public SimpleCommand Pause { get; }

    public SimpleCommand Reactivate { get; }

    public SimpleCommand RefreshCurrentProcesses { get; }

    public SimpleCommand<ProcessInfo> RemoveSelectedProcessFromBlacklist { get; }

    public ModifierKey ActiveModifiers { get; private set; } = ModifierKey.Control;

    public ProcessInfo SelectedProcess
    {
      get { return this.selectedProcess; }
      set
      {
        SetAndRaisePropertyChanged(ref this.selectedProcess, value, nameof(SelectedProcess));
        // Lets bound remove buttons re-query CanExecute when the selection changes.
        RemoveSelectedProcessFromBlacklist.RaiseCanExecuteChanged();
      }
    }

    public ICopySettingsStatus SettingsStatus
    {
      get { return this.settings; }
    }

    private void AddSelectedProcessToBlacklistExecute(ProcessInfo processInfo)
    {
      // Persisted only when Settings.AddProcessToBlacklist returns true. Otherwise nothing is
      // written and the process stays listed.
      if (processInfo != null && this.settings.AddProcessToBlacklist(processInfo))
      {
        this.IsSaveSettingsError = false;

        try
        {
          // The process leaves the current list only after the repository write succeeds. On
          // RepositoryException the entry stays in the in-memory blacklist and in
          // CurrentProcesses, and the error flag is set.
          this.settingsRepository.AddProcessToBlacklist(processInfo);
          RemoveFromCurrentProcesses(processInfo);
        }
        catch (RepositoryException e)
        {
          this.IsSaveSettingsError = true;
          this.logger?.Fatal(e);
        }
      }
    }

    private void AddToCurrentProcesses(ProcessInfo process)
    {
      // Keeps both collections free of duplicates, relying on ProcessInfo equality and hashing.
      if (!this.currentProcesses.Contains(process))
      {
        this.currentProcesses.Add(process);
        this.CurrentProcesses.Add(process);
      }
    }

    private IEnumerable<ProcessInfo> EvaluateCurrentProcesses()
    {
      // Keeps only responding processes that have a main window, and never this app. Every
      // enumerated process is disposed once the list is made.
      var processes = Process.GetProcesses();
      // ToList inside the try forces the lazy query to run now. Returning the bare query would
      // evaluate it after the finally block had disposed every Process.
      try
      {
        // Distinct works on ProcessInfo equality. The final Where keeps entries whose
        // IsCurrentProcess is true and that are not already blacklisted.
        return processes.Where(proc => proc.Responding   // proc.MainWindowTitle.Length != 0 undesired because of custom window title
                                                                    // On some operating systems is the user name not accessible, so no filter is set to avoid collecting only a few privileged processes
                                                                    &&
                                                                    proc.MainWindowHandle != IntPtr.Zero
                                                                    &&
                                                                    proc.Id != this.currentProcessId)
                                         .Select(proc => new ProcessInfo(proc.Id))
                                         .Distinct()
                                         .Where(procInfo => procInfo.IsCurrentProcess && !this.settings.IsProcessBlacklisted(procInfo)).ToList();
      }
      finally
      {
        foreach (var process in processes)
          process.Dispose();
      }
    }

    /// <summary>
    /// Rescans only when the page becomes visible; hiding it leaves the list as it is.
    /// </summary>
    private void OnIsVisibleChangedExecute(bool visible)
    {
      if (visible)
      {
        RefreshCurrentProcessesExecute();
      }
    }

    private void RefreshCurrentProcessesExecute()
    {
      // The scan runs off the UI thread. The continuation runs only if the scan completed, so a
      // faulted scan changes nothing. The merge is invoked on the UI dispatcher because
      // CurrentProcesses is bound to the view. Overlapping refreshes each apply their full
      // snapshot in completion order.
      Task.Run(() => new HashSet<ProcessInfo>(EvaluateCurrentProcesses()))
          .ContinueWith(task => this.uiDispatcher.Invoke(() =>
                                                         {
                                                           UpdateCurrentProcesses(task.Result);
                                                         }),
                        TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    /// <summary>
    /// Clears the error flag and raises change notices for the pause states and SettingsStatus
    /// without writing to Settings.
    /// </summary>
    private void RefreshStatus()
    {
      this.IsSaveSettingsError = false;

      RaisePropertyChanged(nameof(IsPausedForOneHour));
      RaisePropertyChanged(nameof(IsPausedUntilRestart));
      RaisePropertyChanged(nameof(SettingsStatus));
    }

    private void RemoveFromCurrentProcesses(ProcessInfo process)
    {
      if (this.currentProcesses.Contains(process))
      {
        this.currentProcesses.Remove(process);
        this.CurrentProcesses.Remove(process);
      }
    }

    /// <summary>
    /// A process removed from the blacklist is not put back into CurrentProcesses here. The next
    /// refresh adds it if it is still running.
    /// </summary>
    private void RemoveSelectedProcessFromBlacklistExecute(ProcessInfo processInfo)
    {
      if (processInfo != null && this.settings.RemoveProcessFromBlacklist(processInfo))
      {
        this.IsSaveSettingsError = false;

        try
        {
          this.settingsRepository.RemoveProcessFromBlacklist(processInfo);
        }
        catch (RepositoryException e)
        {
          this.IsSaveSettingsError = true;
          this.logger?.Fatal(e);
        }
      }
    }

    /// <summary>
    /// Public so other code can trigger a save through ISaveSettings. The error flag is cleared
    /// first, so a successful save removes an earlier error.
    /// </summary>
    public void SaveSettings()
    {
      this.IsSaveSettingsError = false;
      try
      {
        if(hotkeyDetector is not null)
        {
          // Key and modifiers are copied as ints into the repository's settings before each save,
          // so the hotkey chosen in ShortcutSettings is written on every timer tick.
          var instance = this.settingsRepository.GetSettings();
          instance.UserPreferences.Key = (int)hotkeyDetector.Key;
          instance.UserPreferences.ModifierKey = (int)hotkeyDetector.ModifierKey;
        }
        
        // Any exception other than RepositoryException propagates to the caller, including the
        // timer tick.
        this.settingsRepository.SaveSettings();
      }
      catch (RepositoryException e)
      {
        this.IsSaveSettingsError = true;
        this.logger?.Fatal(e);
      }
    }

    private void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only these three properties affect the pause state, so other setting changes leave the
      // timer alone.
      if (e.PropertyName == nameof(Settings.DeactivatedUntilRestart) ||
          e.PropertyName == nameof(Settings.IsActive) ||
          e.PropertyName == nameof(Settings.PausedUntil))
      {
        // Raise the change notifications without notifying the setings
        // with the UI properties; a recursion is useless.
        RefreshStatus();

        // Stopped first so every change reschedules from scratch. It stays stopped unless a
        // one-hour pause is active.
        this.startActivationTimer.Stop();

        if (IsPausedForOneHour)
        {
          // Needs PausedUntil to have a value while paused, since .Value on null throws. With 60
          // minutes left, 3600 s minus 9 s gives a first tick after 3591 s. With 4 s left, or a
          // time already past, the 5 s poll is used.
          var waitTime = (settings.PausedUntil.Value - timeProvider.Now) > startActivationCheckInterval
                            ? (settings.PausedUntil.Value - timeProvider.Now) - startActivationCheckInterval
                            : activationCheckInterval;

          this.startActivationTimer.Interval = waitTime;
          this.startActivationTimer.Start();
        }
      }
    }

    /// <summary>
    /// First fires shortly before the pause ends, then every 5 s until the settings report the
    /// pause is over, and then the timer stops.
    /// </summary>
    private void StartActivationTimerTick()
    {
      RefreshStatus();

      if (!IsPausedForOneHour)
      {
        this.startActivationTimer.Stop();
      }
      else
      {
        if (this.startActivationTimer.Interval != activationCheckInterval)
        {
          this.startActivationTimer.Interval = activationCheckInterval;
        }
      }
    }

    /// <summary>
    /// Two-pass merge: add what is new, then remove what vanished, so entries present in both lists
    /// are not touched.
    /// </summary>
    private void UpdateCurrentProcesses(HashSet<ProcessInfo> newProcessList)
    {
      foreach (ProcessInfo newProcess in newProcessList)
      {
        if (!this.currentProcesses.Contains(newProcess))
        {
          AddToCurrentProcesses(newProcess);
        }
      }

      // ToList snapshots the set because RemoveFromCurrentProcesses changes it during the loop,
      // which would otherwise throw.
      foreach (ProcessInfo oldProcess in this.currentProcesses.ToList())
      {
        if (!newProcessList.Contains(oldProcess))
        {
          RemoveFromCurrentProcesses(oldProcess);
        }
      }
    }
  }
}
