/*
 * Builds the whole application by hand on the UI thread and then runs the message loop. It first
 * installs a Forms synchronization context. It then reads the routes from the app settings and the
 * settings from their file, and stops with exit code 1 and a message box if either fails. Every
 * later part shares that one settings instance, event aggregator and time provider. The hint
 * factory and main window are set on the window service after they exist, because they depend on
 * each other.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Forms;
using App.Platform;
using App.Views;
using Domain.Configuration;
using Domain.Configuration.Routing;
using Domain.Messages;
using Library;
using Library.Events;
using Library.Scheduling;
using Localization.Views;
using Presentation;
using Presentation.Browser;
using Presentation.Hint;
using Presentation.Contracts.Interfaces;
using Presentation.MainWindow;
using Presentation.Pages;
using Presentation.Pages.Settings;
using Repository.Contracts.Exceptions;
using Service.Account;
using Service.Copy;
using Service.DocumentTranslation;
using Service.Settings;
using Service.Sites;
using Service.Update;
using Stubs;

namespace App
{
    /// <summary>
    /// The start: the one place that creates every part once and joins them.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Windows Forms and the clipboard need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Installed before SchedulerChoice is created, because that class captures
            // SynchronizationContext.Current.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var appInfo = new AppInfo();

            Routes routes;
            try
            {
                routes = CreateRoutes(appInfo);
            }
            catch (RoutesConfigurationException e)
            {
                // The inner message is appended because the outer one alone does not say which
                // setting failed.
                return Fail($"{e.Message}: {e.InnerException?.Message}");
            }

            var events = new EventAggregator();
            var timeProvider = new Library.Scheduling.TimeProvider();
            var settingsRepository = new SettingsRepository(events, timeProvider);
            Settings settings;
            try
            {
                settings = settingsRepository.GetSettings();
            }
            catch (RepositoryException e)
            {
                return Fail($"{e.Message} {e.InnerException?.Message}");
            }

            // The log file sits in the settings folder, next to settings.json.
            var logger = new FileLogger(Path.Combine(settingsRepository.Folder, "translator.log"));
            var uiThread = new Control();
            // Reading Handle creates the handle on this thread, so UiDispatcher's InvokeRequired
            // check compares against the UI thread.
            _ = uiThread.Handle;
            var uiDispatcher = new UiDispatcher(uiThread);
            var schedulers = new SchedulerChoice();
            var notifyIcon = new NotifyIcon();
            IShutdown shutdown = new Shutdown(notifyIcon);
            IRestart restart = new Restart(shutdown);
            var externalSites = new ExternalSites(routes);
            var login = new LoginClient(new SignInServer(Path.Combine(Library.File.Path.ExecutableDirectory, "accounts.json")), settingsRepository);
            var displayWindows = new DisplayWindows(settingsRepository);
            var desktop = new Desktop();
            var hotkeyDetector = new HotkeyDetector(settings, desktop);
            var timerFactory = new DispatcherTimerFactory();
            var settingsViewModel = new SettingsViewModel(timerFactory, settingsRepository, uiDispatcher,
                new AutoRunRepository(), timeProvider, hotkeyDetector, logger);

            // Flag makes a bool property over one user preference that saves at once on every set;
            // a failing save is logged as fatal, and the new value stays in memory.
            Property<bool> Flag(Func<UserPreferences, bool> get, Action<UserPreferences, bool> set) =>
                new Property<bool>(() => get(settings.UserPreferences), value =>
                {
                    set(settings.UserPreferences, value);
                    try
                    {
                        settingsRepository.SaveSettings();
                    }
                    catch (RepositoryException e)
                    {
                        logger.Fatal(e);
                    }
                });

            var menuBar = new MenuBarViewModel(externalSites, events, logger, login, shutdown, uiDispatcher,
                new CloseDialogFactory(Flag(p => p.ExitFromMenuWithoutPrompt, (p, value) => p.ExitFromMenuWithoutPrompt = value)), schedulers)
            {
                DisplayOnboarding = new HelpWindow(),
            };
            var trayIcon = new TrayIconViewModel(events, displayWindows, settingsRepository, shutdown,
                new CloseDialogFactory(Flag(p => p.ExitWithoutPrompt, (p, value) => p.ExitWithoutPrompt = value)));

            var translatorPage = new TranslatorPage();
            var translationRequestHandler = new TranslationRequestHandler(displayWindows, translatorPage);
            // Set after construction because the handler needs the page, and the page's copy
            // handler needs the handler.
            translatorPage.ApplyCopyHandler = new WebViewViewModel(desktop, events, translatorPage, new Platform.TextWriter(desktop),
                translationRequestHandler, displayWindows, uiDispatcher);
            // The result is discarded, but the constructor's subscription to hotkeyDetector keeps
            // the detector alive.
            _ = new CopyDetector(hotkeyDetector, settings, translationRequestHandler, timeProvider);

            var mainWindow = new MainForm(menuBar, events,
                translatorPage,
                new DocumentPage(new DocumentTranslationViewModel(events, settingsRepository,
                    new DocumentTranslator(new DocumentServer()), timeProvider, schedulers), events),
                new SettingsPage(settingsViewModel, new SettingsHintDisplayViewModel(timerFactory, settingsViewModel, settings)),
                new AboutPage(new AboutViewModel(appInfo)),
                new PrivacyPage(new PrivacyViewModel(routes.PrivacyUrl)));
            // Both are set before desktop.Listen and Application.Run, so no hint or main-window
            // call can arrive before they exist.
            displayWindows.MainWindow = mainWindow;
            displayWindows.CreateHint = request => new HintViewModel(settingsRepository, hotkeyDetector, events,
                new HintSettingsViewModel(settingsRepository, displayWindows, mainWindow, request.ProcessInfo),
                translationRequestHandler, request);

            // Take(1) means only the first completed document translation in a run shows the
            // feedback prompt; the prompt is shown on the UI scheduler.
            events.Observe<DocumentTranslationCompleted>().Take(1).ObserveOn(schedulers.MainScheduler)
                  .Subscribe(_ => new FeedbackPromptWindow(externalSites).Show());
            var updateCheck = new UpdateCheck(new UpdateServer(), appInfo, restart);
            // Shown fires only on the form's first display, so the update check runs once per
            // start.
            mainWindow.Shown += async (sender, e) =>
            {
                var notice = await updateCheck.CheckAsync();
                if (notice != null)
                {
                    mainWindow.ShowNotice(notice);
                }
            };

            mainWindow.Show();
            TrayIcon.Show(notifyIcon, trayIcon);
            if (args.Length > 0)
            {
                // A relative path on the command line is resolved against the current directory.
                events.Publish(new TranslateFile(Path.GetFullPath(args[0])));
            }

            desktop.Listen();
            // Run without a form: the loop does not end when the main window closes, only when
            // Shutdown calls Application.Exit.
            Application.Run();
            return 0;
        }

        private static Routes CreateRoutes(IAppInfo appInfo)
        {
            var setting = ConfigurationManager.AppSettings;
            var config = new UrlRootsConfig
            {
                Server = setting["Server"],
                Address = ToUri(setting["Address"]),
                AlternateAddress = ToUri(setting["AlternateAddress"]),
                AuthenticationMode = setting["AuthenticationMode"],
                Authentication = setting["Authentication"],
                BrowserAuthentication = setting["BrowserAuthentication"],
            };
            // The roots config is verified before the selector is built from it.
            config.Verify();

            var roots = new UrlRoots(new UrlRootsSelectorFactory().Create(config));
            var routesConfig = new RoutesConfig(setting["ApiRoute"], setting["DocTransRoute"], setting["DownloadRoute"],
                setting["TranslatorRoute"], setting["PrivacyRoute"], setting["FeedbackRoute"], setting["ProRoute"],
                setting["ProAccountRoute"], setting["StatisticsRoute"], setting["CustomShortcutHelpRoute"]);
            // The routes depend on the UI culture and the program version.
            return new Router(roots, routesConfig, CultureInfo.CurrentUICulture, appInfo.SemanticVersion).Routes;
        }

        /// <summary>
        /// A blank setting becomes null; RelativeOrAbsolute accepts either kind of address.
        /// </summary>
        private static Uri ToUri(string value) =>
            string.IsNullOrWhiteSpace(value) ? null : new Uri(value, UriKind.RelativeOrAbsolute);

        private static int Fail(string message)
        {
            Console.Error.WriteLine(message);
            // The message goes to a message box as well as to standard error, since a Forms
            // program usually has no console.
            MessageBox.Show(message, Texts.app_name);
            return 1;
        }
    }
}
