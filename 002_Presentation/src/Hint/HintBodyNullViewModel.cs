/*
 * Hint body without a settings panel or translate action: both properties return null, while the
 * hint texts still come from the base class.
 */
using System.Windows.Input;
using Domain.Configuration;
using Service.Contracts.Interfaces;

namespace Presentation.Hint
{
    public class HintBodyNullViewModel : HintViewModelBase
    {
        public HintBodyNullViewModel(Settings settings, IHotkeyDetector hotkeyDetector) :
            base(settings, hotkeyDetector)
        {
        }

        public object CopyPopupSettingsViewModel => null;

        public ICommand Translate => null;
    }
}
