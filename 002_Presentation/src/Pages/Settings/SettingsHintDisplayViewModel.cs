using System;
using Domain.Configuration;
using Library.Presentation;
using Presentation.Contracts.Interfaces;

namespace Presentation.Pages.Settings
{
  using Settings = Domain.Configuration.Settings;

  /// <summary>
  /// Manages the settings for displaying the translation hint window.
  /// </summary>
  public class SettingsHintDisplayViewModel : ViewModelBase
  {
    /// <summary>
    /// Debounce delay: a save happens only once the slider has been still for 100 ms.
    /// </summary>
    private static readonly TimeSpan saveHintDisplayTimeInterval = TimeSpan.FromMilliseconds(100);

    private readonly IDispatcherTimer saveHintDisplayTimeTimer;
    private readonly ISaveSettings saveSettings;
    private readonly Settings settings;

    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsHintDisplayViewModel"/> class.
    /// </summary>
    /// <param name="saveSettings">Use to save the application settings.</param>
    /// <param name="settings">Is used to edit the application settings.</param>
    public SettingsHintDisplayViewModel(IDispatcherTimerFactory dispatcherTimerFactory,
                                        ISaveSettings saveSettings,
                                        Settings settings)
    {
      this.saveSettings = saveSettings ?? throw new ArgumentNullException(nameof(saveSettings));
      this.settings = settings ?? throw new ArgumentNullException(nameof(settings));

      // The null check on the factory comes after the other checks, so a null settings or
      // saveSettings is reported first.
      this.saveHintDisplayTimeTimer = dispatcherTimerFactory?.Create(saveHintDisplayTimeInterval, SaveHintDisplayTimeTimerTick) ?? throw new ArgumentNullException(nameof(dispatcherTimerFactory));
    }

    /// <summary>
    /// Gets or sets the HintDisplayTime.
    /// </summary>
    public double HintDisplayTime
    {
      get { return settings.HintDisplayTime; }
      set
      {
        // Cast to uint truncates the fraction, for example 2.7 becomes 2, before the value is
        // clamped by GetValidDisplayHintTime.
        settings.HintDisplayTime = Settings.GetValidDisplayHintTime((uint)value);

        // with rapidly changes on the slider the value is saved after a little delay
        this.saveHintDisplayTimeTimer.Restart();

        // Raised even when the clamp changed the value, so the slider snaps back to the stored
        // value.
        RaisePropertyChanged(nameof(HintDisplayTime));
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the translation preview should be visible.
    /// </summary>
    public bool IsHintVisible
    {
      get { return settings.IsHintVisible; }
      set
      {
        settings.IsHintVisible = value;
        // Toggles save at once; only the slider needs the delay.
        this.saveSettings.SaveSettings();

        RaisePropertyChanged(nameof(IsHintVisible));
      }
    }

    private void SaveHintDisplayTimeTimerTick()
    {
      // Stopped first so a single pause in dragging leads to exactly one save.
      this.saveHintDisplayTimeTimer.Stop();
      this.saveSettings.SaveSettings();
    }
  }
}
