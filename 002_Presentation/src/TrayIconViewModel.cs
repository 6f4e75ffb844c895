/*
 * Serves the tray icon. Its pause, deactivate and reactivate actions change the Settings object
 * taken from the repository at construction and save it at once. A click opens the main window and
 * publishes an OpenedStatistic event, and Stop asks through a dialog before shutting down.
 */
using System;
using System.Windows.Input;
using Domain.Common;
using Domain.Configuration;
using Domain.Statistics;
using Presentation.Contracts.Interfaces;
using Repository.Contracts.Interfaces;
using Library.Events;
using Library.Presentation;

namespace Presentation
{
  public class TrayIconViewModel : ITrayIconViewModel
  {
    private readonly IEventPublisher           events;
    private readonly IDisplayWindows           displayWindows;
    private readonly ISettingsRepository       settingsRepository;
    private readonly IShutdown                 shutdown;
    private readonly IResultDialogFactory      resultDialogFactory;
    private readonly Settings                  settings;

    public TrayIconViewModel(IEventPublisher events,
                             IDisplayWindows displayWindows,
                             ISettingsRepository settingsRepository,
                             IShutdown shutdown,
                             IResultDialogFactory resultDialogFactory)
    {
      this.events              = events ?? throw new ArgumentNullException(nameof(events));
      this.displayWindows      = displayWindows ?? throw new ArgumentNullException(nameof(displayWindows));
      this.settingsRepository  = settingsRepository ?? throw new ArgumentNullException(nameof(settingsRepository));
      this.shutdown            = shutdown ?? throw new ArgumentNullException(nameof(shutdown));
      this.resultDialogFactory = resultDialogFactory ?? throw new ArgumentNullException(nameof(resultDialogFactory));

      // Read once; IsActive and the actions below all go through this same reference.
      settings = this.settingsRepository.GetSettings();

      this.IconClick = new SimpleCommand(IconClickExecute);
    }

    public bool IsActive
    {
      // Read live from settings, so it follows changes made elsewhere on this object.
      get { return settings.IsActive; }
    }

    public ICommand IconClick { get; }

    public void DeactivateUntilRestart()
    {
      settings.DeactivateUntilRestart();
      // Each tray action saves immediately, unlike the settings page's one-hour toggle, which
      // waits for its save timer.
      Save();
    }

    private void IconClickExecute()
    {
      displayWindows.DisplayMainWindow(false);
      // The event records that the window was opened from the app icon.
      events.Publish(new OpenedStatistic { Mode = OpenMode.AppIcon });
    }

    public void PauseForOneHour()
    {
      settings.PauseOneHour();
      Save();
    }

    public void Reactivate()
    {
      settings.Reactivate();
      Save();
    }

    public void Stop()
    {
      // A fresh dialog on every Stop; the process is shut down only on an explicit Ok, and any
      // other result leaves the app running.
      var resultDialog = resultDialogFactory.Create();
      resultDialog.Display();

      if (resultDialog.Result == Presentation.Contracts.Data.DialogResult.Ok) shutdown.Shutdown();
    }

    private void Save()
    {
      settingsRepository.SaveSettings();
    }
  }
}
