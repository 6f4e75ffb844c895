/*
 * Switches the main window to one of its pages: translator, document translation, settings, about
 * or privacy.
 */
namespace Presentation.Contracts.Interfaces
{
    public interface IDisplayMainWindowPages
    {
        void ShowTranslator();

        void ShowTranslateDocument();

        void ShowSettings();

        void ShowAbout();

        void ShowPrivacy();
    }
}
