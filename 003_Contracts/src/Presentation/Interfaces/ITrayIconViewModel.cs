/*
 * The tray icon's state and click command, with calls that pause, deactivate, reactivate or stop
 * it.
 */
using System.Windows.Input;

namespace Presentation.Contracts.Interfaces
{
    public interface ITrayIconViewModel
    {
        bool IsActive { get; }

        ICommand IconClick { get; }

        void PauseForOneHour();

        void DeactivateUntilRestart();

        void Reactivate();

        void Stop();
    }
}
