/*
 * Builds the privacy page: a label and a read-only text box showing the view model's address.
 */
using System.Windows.Forms;
using Localization.Views;
using Presentation.Pages;

namespace App.Views
{
    public sealed class PrivacyPage : Page
    {
        public PrivacyPage(PrivacyViewModel viewModel) : base(Texts.page_privacy)
        {
            Add(new Label { Text = Texts.privacy_statement_at });
            Add(new TextBox { Text = viewModel.Address, ReadOnly = true, Width = 600, AutoSize = false });
        }
    }
}
