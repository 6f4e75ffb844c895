using System;
using Service.Contracts.Data;

namespace Service.Copy
{
    /// <summary>
    /// The system keyboard: the keys pressed in other programs, and a paste sent to one of them.
    /// </summary>
    public interface IKeyboard
    {
        event EventHandler<KeyPress> KeyPressed;

        /// <summary>
        /// Pastes the clipboard into the program; false when that failed.
        /// </summary>
        bool SendPaste(int processId);
    }

    /// <summary>
    /// A key pressed with its modifiers in a program, and the text selected there.
    /// </summary>
    public sealed class KeyPress : EventArgs
    {
        public KeyPress(Key key, ModifierKey modifiers, int processId, string selectedText)
        {
            Key = key;
            Modifiers = modifiers;
            ProcessId = processId;
            SelectedText = selectedText;
        }

        public Key Key { get; }

        public ModifierKey Modifiers { get; }

        public int ProcessId { get; }

        public string SelectedText { get; }
    }
}
