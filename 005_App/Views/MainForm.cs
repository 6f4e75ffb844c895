/*
 * Builds the main window: a menu bar, a hidden new-version notice strip, a login panel, and a host
 * holding five pages of which one is visible at a time. The menu view model receives the form as
 * its DisplayMainWindowPages, and the login panel and page host swap visibility with IsLoginOpen.
 * Files dropped on the window are published one by one as FileDropped events, and a close by the
 * user only hides the window.
 */
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using Domain.Messages;
using Library.Events;
using Localization.Views;
using Presentation.Contracts.Interfaces;
using Presentation.MainWindow;

namespace App.Views
{
    /// <summary>
    /// The main window: the menu bar, the page host and the login panel. Closing it only hides it.
    /// </summary>
    public sealed class MainForm : Form, IDisplayMainWindowPages
    {
        private readonly Panel pageHost = new Panel { Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel notice = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Visible = false, BackColor = Color.LightYellow };
        private readonly Control translatorPage;
        private readonly Control documentPage;
        private readonly Control settingsPage;
        private readonly Control aboutPage;
        private readonly Control privacyPage;

        public MainForm(MenuBarViewModel menu, IEventPublisher events,
                        Control translatorPage, Control documentPage, Control settingsPage, Control aboutPage, Control privacyPage)
        {
            this.translatorPage = translatorPage;
            this.documentPage = documentPage;
            this.settingsPage = settingsPage;
            this.aboutPage = aboutPage;
            this.privacyPage = privacyPage;

            Text = Texts.app_name;
            ClientSize = new Size(980, 600);
            StartPosition = FormStartPosition.CenterScreen;

            // All five pages share the host and start hidden; ShowPage then makes one of them
            // visible.
            foreach (var page in new[] { translatorPage, documentPage, settingsPage, aboutPage, privacyPage })
            {
                page.Dock = DockStyle.Fill;
                page.Visible = false;
                pageHost.Controls.Add(page);
            }

            // Docking is laid out from the last added control back. The menu bar takes the top
            // edge and the notice sits under it, while the login panel and page host both fill the
            // rest and are shown alternately.
            Controls.Add(pageHost);
            Controls.Add(CreateLoginPanel(menu, events));
            Controls.Add(notice);
            Controls.Add(CreateMenuBar(menu, events));
            menu.DisplayMainWindowPages = this;
            // Runs after the pages are hosted, so the translator page is visible at start.
            ShowTranslator();

            AllowDrop = true;
            // Only drags carrying files are accepted, as a copy. Other data gets no drop effect,
            // so it cannot be dropped.
            DragEnter += (sender, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            DragDrop += (sender, e) => Array.ForEach((string[])e.Data.GetData(DataFormats.FileDrop), file => events.Publish(new FileDropped(file)));
        }

        /// <summary>
        /// Shows the new version notice under the menu bar.
        /// </summary>
        public void ShowNotice(NewVersionNotificationViewModel viewModel)
        {
            // Each call adds another label and restart button to the strip, which becomes visible
            // from the first notice on.
            notice.Controls.Add(new Label { Text = viewModel.Text, AutoSize = true, Anchor = AnchorStyles.Left });
            notice.Controls.Add(Bind.Command(new Button { Text = Texts.notice_restart, AutoSize = true }, viewModel.Restart));
            notice.Visible = true;
        }

        public void ShowTranslator() => ShowPage(translatorPage);

        public void ShowTranslateDocument() => ShowPage(documentPage);

        public void ShowSettings() => ShowPage(settingsPage);

        public void ShowAbout() => ShowPage(aboutPage);

        public void ShowPrivacy() => ShowPage(privacyPage);

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancelling a user close and hiding instead keeps the form and all its bindings
            // alive; other close reasons still end it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void ShowPage(Control page)
        {
            // Hides every hosted control except page, so a control not in the host leaves all
            // pages hidden.
            foreach (Control each in pageHost.Controls)
            {
                each.Visible = each == page;
            }
        }

        private MenuStrip CreateMenuBar(MenuBarViewModel menu, IEventPublisher events)
        {
            var bar = new MenuStrip();
            bar.Items.Add(Texts.menu_translator, null, (sender, e) => ShowTranslator());
            var translateDocument = Bind.Command(new ToolStripMenuItem(Texts.menu_translate_document), menu.ShowTranslateDocument);
            // A check mark is appended to the menu text while DocumentTranslationCompleted is true
            // and removed when it turns false.
            Bind.OnChange(menu, nameof(MenuBarViewModel.DocumentTranslationCompleted), () =>
                translateDocument.Text = menu.DocumentTranslationCompleted ? Texts.menu_translate_document + " \u2713" : Texts.menu_translate_document);
            bar.Items.Add(translateDocument);
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_settings), menu.ShowSettings));
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_about), menu.ShowAbout));
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_privacy), menu.ShowPrivacy));
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_help), menu.ShowHelp));
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_feedback), menu.ShowFeedback));
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_pro), menu.ShowProPage));

            // Login publishes DisplayLogIn directly instead of running a command, and its
            // visibility alternates with the user menu.
            var login = new ToolStripMenuItem(Texts.menu_login);
            login.Click += (sender, e) => events.Publish(new DisplayLogIn());
            var user = new ToolStripMenuItem();
            user.DropDownItems.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_logout), menu.Logout));
            Bind.OnChange(menu, nameof(MenuBarViewModel.IsLoggedIn), () =>
            {
                login.Visible = !menu.IsLoggedIn;
                user.Visible = menu.IsLoggedIn;
                // The user menu shows the logged-in user's name, or nothing when LoggedInUser is
                // null.
                user.Text = menu.LoggedInUser?.Name ?? string.Empty;
            });
            bar.Items.Add(login);
            bar.Items.Add(user);
            bar.Items.Add(Bind.Command(new ToolStripMenuItem(Texts.menu_close), menu.CloseApp));
            return bar;
        }

        private Control CreateLoginPanel(MenuBarViewModel menu, IEventPublisher events)
        {
            // Reuses Page for the heading and top-down layout; its Dock is Fill, like the page
            // host.
            var panel = new Page(Texts.login_title);
            panel.Add(new Label { Text = Texts.login_email });
            var email = panel.Add(new TextBox { AutoSize = false, Width = 300 });
            Bind.TwoWay(email, menu, nameof(MenuBarViewModel.EMail));
            panel.Add(new Label { Text = Texts.login_password });
            var password = panel.Add(new TextBox { AutoSize = false, Width = 300, UseSystemPasswordChar = true });
            // The password box has no binding. The view model can only clear it through this
            // action, and it reads the text only as the login command's parameter.
            menu.ClearPassword = () => password.Clear();
            var stay = panel.Add(new CheckBox { Text = Texts.login_stay_logged_in });
            Bind.TwoWay(stay, menu, nameof(MenuBarViewModel.StayLoggedIn));
            var buttons = panel.Add(new FlowLayoutPanel());
            // A new SecureString is built from the password text for every click and every
            // CanExecute check.
            buttons.Controls.Add(Bind.Command(new Button { Text = Texts.login_button, AutoSize = true }, menu.Login, () => ToSecureString(password.Text)));
            buttons.Controls.Add(Bind.Command(new Button { Text = Texts.button_cancel, AutoSize = true }, menu.CloseLogin));
            Bind.Command(panel.Add(new LinkLabel { Text = Texts.login_password_forgotten }), menu.ShowPasswordForgottenPage);
            var error = panel.Add(new Label { ForeColor = Color.DarkRed });
            Bind.OnChange(menu, nameof(MenuBarViewModel.ErrorText), () => error.Text = menu.ErrorText);
            Bind.OnChange(menu, nameof(MenuBarViewModel.IsLoginOpen), () =>
            {
                panel.Visible = menu.IsLoginOpen;
                pageHost.Visible = !menu.IsLoginOpen;
            });
            return panel;
        }

        private static SecureString ToSecureString(string text)
        {
            var secure = new SecureString();
            foreach (var character in text)
            {
                secure.AppendChar(character);
            }

            // Read-only prevents further changes to the copy handed to the login command.
            secure.MakeReadOnly();
            return secure;
        }
    }
}
