/*
 * Lets the user edit the global hotkey as three modifier check boxes and a one-character text box,
 * and writes every change straight to the shared hotkey detector. The constructor loads the
 * detector's key and modifiers into these properties. It then turns the custom option off when the
 * hotkey is Control+C alone, and turning that option off writes the default Control+C back.
 * Characters are translated through HotkeyShortcutConverter.
 */
using System;
using System.Globalization;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Presentation.Pages.Settings
{
  public sealed class ShortcutSettingsViewModel : ViewModelBase
  {
    private readonly HotkeyShortcutConverter converter = new HotkeyShortcutConverter();
    private readonly IHotkeyDetector hotkeyDetector;
    private bool isControlActive;
    private bool isAltActive;
    private bool isShiftActive;
    private char? shortcut;
    private bool isCustomHotkeyActive;

    private static readonly Key defaultHotkey = Key.C;
    private static readonly ModifierKey defaultModifier = ModifierKey.Control;
    public ShortcutSettingsViewModel(IHotkeyDetector hotkeyDetector)
    {
      this.hotkeyDetector = hotkeyDetector ?? throw new ArgumentNullException(nameof(hotkeyDetector));
      // The flag setters also write their flags back into the detector, so this load is a round
      // trip that leaves the modifiers as they were.
      SetShortcut();
      var isDefaultHotkey = IsControlActive && !IsAltActive && !IsShiftActive && this.hotkeyDetector.Key == Key.C;
      IsCustomHotkeyActive = !isDefaultHotkey;
    }
    void SetShortcut()
  {
    var modifier = hotkeyDetector.ModifierKey;
    IsControlActive = (modifier & ModifierKey.Control) != 0;

    IsAltActive     = (modifier & ModifierKey.Alt) != 0;

    IsShiftActive   = (modifier & ModifierKey.Shift) != 0;

    var converted = converter.Convert(hotkeyDetector.Key);
    // A key with no display character, such as F11, leaves ShortcutText untouched. Otherwise
    // setting it writes the same key back.
    if (converted != null)
      ShortcutText = converted.Value.ToString();
  }

    /// <summary>
    /// Clearing Shift from Control|Shift gives Control. Setting a flag that is already present
    /// changes nothing.
    /// </summary>
    void SetModifierFlag(ModifierKey modifier,bool active)
    {
      if (active)
      hotkeyDetector.ModifierKey |= modifier;
      else
      hotkeyDetector.ModifierKey &= ~modifier;
    }


    void ResetCustomHotkey()
    {
      hotkeyDetector.Key = defaultHotkey;
      hotkeyDetector.ModifierKey = defaultModifier;
      SetShortcut();
    }

    public bool IsCustomHotkeyActive
    {
      get=>isCustomHotkeyActive;
      set
      {
        isCustomHotkeyActive = value;
        if (!isCustomHotkeyActive)
        {
          // Only turning the option off acts; turning it on keeps the current hotkey.
          ResetCustomHotkey();
        }
      }
    }
    public bool IsControlActive
    {
      get
      {
        return this.isControlActive;
      }
      set
      {
        SetModifierFlag(ModifierKey.Control, value);

        SetAndRaisePropertyChanged(ref isControlActive, value);
      }
    }

    public bool IsAltActive
    {
      get
      {
        return this.isAltActive;
      }
      set
      {
        SetModifierFlag(ModifierKey.Alt, value);

        SetAndRaisePropertyChanged(ref isAltActive, value);
      }
    }

    public bool IsShiftActive
    {
      get
      {
        return this.isShiftActive;
      }
      set
      {
        SetModifierFlag(ModifierKey.Shift, value);

        SetAndRaisePropertyChanged(ref isShiftActive, value);
      }
    }


    public string ShortcutText
    {
      get
      {
        return shortcut?.ToString();
      }
      set
      {
        if (string.IsNullOrWhiteSpace(value))
        {
          shortcut = null;
        }
        else 
        {
          // Only the first character counts, and it is upper-cased to match the converter's keys:
          // "ab" becomes 'A' and Key.A.
          var upper = char.ToUpper(value[0], CultureInfo.InvariantCulture);
          // Anything other than a letter or digit keeps the previous character, so the box and
          // the detector key stay as they were.
          shortcut = char.IsLetterOrDigit(upper) ? upper : shortcut;
        }

        // An empty box, or invalid text with no earlier character, falls back to 'C', so clearing
        // the box sets Key.C.
        if (shortcut is null)
          shortcut = converter.Convert(defaultHotkey);

        if (shortcut != null)
        {
          var converted = converter.Convert(shortcut.Value);
          if (converted != null)
          {
            hotkeyDetector.Key = converted.Value;
          }
        }

        RaisePropertyChanged(nameof(ShortcutText));
      }
    }

  }
}
