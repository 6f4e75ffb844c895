/*
 * Translates between hotkey Key values and the single characters shown for them in the shortcut
 * box, in both directions. A fixed forward table maps D0–D9 to '0'–'9', A–Z to upper-case 'A'–'Z'
 * and F1–F10 to one symbol character each. The static constructor fills a reverse table from it
 * once per process. Both Convert overloads are plain lookups that return null for anything outside
 * the tables, so callers must handle null and upper-case letters first.
 */
using System;
using System.Collections.Generic;
using Service.Contracts.Data;

namespace Presentation.Pages.Settings
{
  public sealed class HotkeyShortcutConverter
  {
    /// <summary>
    /// Reverse table from char to Key, filled only by the static constructor. Lookups are
    /// case-sensitive, so 'a' finds nothing while 'A' finds Key.A.
    /// </summary>
    private static readonly Dictionary<char, Key> back = new Dictionary<char, Key>();

    /// <summary>
    /// Forward table with 46 entries: 10 digits, 26 letters and 10 function keys. Every value is
    /// distinct, which keeps the reverse table a true inverse. A repeated character would keep only
    /// the last key written for it.
    /// </summary>
    private static readonly Dictionary<Key, char> keys = new Dictionary<Key, char>
                                                                { { Key.D0, '0' } ,
                                                                  { Key.D1, '1' },
                                                                  { Key.D2, '2' },
                                                                  { Key.D3, '3' },
                                                                  { Key.D4, '4' },
                                                                  { Key.D5, '5' },
                                                                  { Key.D6, '6' },
                                                                  { Key.D7, '7' },
                                                                  { Key.D8, '8' },
                                                                  { Key.D9, '9' },
                                                                  { Key.A, 'A' },
                                                                  { Key.B, 'B' },
                                                                  { Key.C, 'C' },
                                                                  { Key.D, 'D' },
                                                                  { Key.E, 'E' },
                                                                  { Key.F, 'F' },
                                                                  { Key.G, 'G' },
                                                                  { Key.H, 'H' },
                                                                  { Key.I, 'I' },
                                                                  { Key.J, 'J' },
                                                                  { Key.K, 'K' },
                                                                  { Key.L, 'L' },
                                                                  { Key.M, 'M' },
                                                                  { Key.N, 'N' },
                                                                  { Key.O, 'O' },
                                                                  { Key.P, 'P' },
                                                                  { Key.Q, 'Q' },
                                                                  { Key.R, 'R' },
                                                                  { Key.S, 'S' },
                                                                  { Key.T, 'T' },
                                                                  { Key.U, 'U' },
                                                                  { Key.V, 'V' },
                                                                  { Key.W, 'W' },
                                                                  { Key.X, 'X' },
                                                                  { Key.Y, 'Y' },
                                                                  { Key.Z, 'Z' },
                                                                  { Key.F1, '❶' },
                                                                  { Key.F2, '❷' },
                                                                  { Key.F3, '❸' },
                                                                  { Key.F4, '❹' },
                                                                  { Key.F5, '❺' },
                                                                  { Key.F6, '❻' },
                                                                  { Key.F7, '❼' },
                                                                  { Key.F8, '❽' },
                                                                  { Key.F9, '❾' },
                                                                  { Key.F10, '❿' }, };

    /// <summary>
    /// Static field initializers run in textual order before this body, so both dictionaries exist
    /// and the forward table is full when the loop runs. The indexer assignment overwrites on a
    /// repeated character instead of throwing.
    /// </summary>
    static HotkeyShortcutConverter()
    {
      foreach (var keyChar in keys)
        back[keyChar.Value] = keyChar.Key;
    }

    /// <summary>
    /// Key to display character: Key.D7 gives '7' and Key.Q gives 'Q'. A key outside the table,
    /// such as F11, gives null.
    /// </summary>
    public char? Convert(Key key)
    {
      if (!keys.TryGetValue(key, out var displayChar))
      {
        return null;
      }

      return displayChar;
    }

    /// <summary>
    /// Display character back to Key: '7' gives Key.D7. Lower-case letters, spaces and other
    /// unmapped characters give null.
    /// </summary>
    public Key? Convert(char keyCode)
    {
      if (!back.TryGetValue(keyCode, out var key))
        return null;

      return key;
    }
  }
}
