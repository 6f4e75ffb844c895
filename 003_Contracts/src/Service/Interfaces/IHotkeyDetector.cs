using Service.Contracts.Data;

namespace Service.Contracts.Interfaces
{
    /// <summary>
    /// The copy shortcut that is listened for.
    /// </summary>
    public interface IHotkeyDetector
    {
        Key Key { get; set; }

        ModifierKey ModifierKey { get; set; }
    }
}
