// Stand-in for the system keyboard hook, the focus hook and the other programs on the desktop.
// Standard input: "<keys> <processId> <text>" is one press of those keys in that process with
// that text selected (e.g. "Ctrl+C 4321 Good morning"); "focus <processId>" moves the focus there.
// A paste into another program is written to standard output as "pasted into <processId>: <text>".
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;
using Service.Copy;

namespace Stubs
{
    public sealed class Desktop : IKeyboard, IActiveWindowListener
    {
        private readonly SynchronizationContext uiThread;

        /// <summary>
        /// Made on the UI thread; the events are raised there.
        /// </summary>
        public Desktop()
        {
            uiThread = SynchronizationContext.Current;
        }

        public event EventHandler<KeyPress> KeyPressed;

        public event EventHandler<ActiveWindow> ActiveWindowChanged;

        public void Listen()
        {
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    var input = line;
                    uiThread.Post(_ => Read(input), null);
                }
            }) { IsBackground = true }.Start();
        }

        public bool SendPaste(int processId)
        {
            if (!IsRunning(processId))
            {
                return false;
            }

            Console.WriteLine($"pasted into {processId}: {Clipboard.GetText()}");
            return true;
        }

        private void Read(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3);
            if (parts.Length < 2 || !int.TryParse(parts[1], out var processId))
            {
                return;
            }

            if (parts[0] == "focus")
            {
                var own = processId == Process.GetCurrentProcess().Id;
                ActiveWindowChanged?.Invoke(this, new ActiveWindow(new IntPtr(processId), processId, own));
                return;
            }

            var modifiers = ModifierKey.None;
            var key = Key.None;
            foreach (var name in parts[0].Split('+'))
            {
                switch (name.ToLowerInvariant())
                {
                    case "ctrl": modifiers |= ModifierKey.Control; break;
                    case "shift": modifiers |= ModifierKey.Shift; break;
                    case "alt": modifiers |= ModifierKey.Alt; break;
                    default: Enum.TryParse(char.IsDigit(name[0]) ? "D" + name : name, true, out key); break;
                }
            }

            KeyPressed?.Invoke(this, new KeyPress(key, modifiers, processId, parts.Length > 2 ? parts[2] : string.Empty));
        }

        private static bool IsRunning(int processId)
        {
            try
            {
                using (Process.GetProcessById(processId))
                {
                    return true;
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
