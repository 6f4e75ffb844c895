/*
 * Builds the about page from a label showing the view model's version and a button that runs the
 * license command.
 */
using System.Windows.Forms;
using Localization.Views;
using Presentation.Pages;

namespace App.Views
{
    public sealed class AboutPage : Page
    {
        public AboutPage(AboutViewModel viewModel) : base(Texts.page_about)
        {
            Add(new Label { Text = string.Format(Texts.about_version, viewModel.Version) });
            Bind.Command(Add(new Button { Text = Texts.about_open_license }), viewModel.OpenLicenseCommand);
        }
    }
}
