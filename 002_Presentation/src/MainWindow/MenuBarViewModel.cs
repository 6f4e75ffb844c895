/*
 * Backs the main window menu bar: login and logout, the login popup and its form, page navigation
 * and external links, shutdown after a confirmation dialog, and the document translation
 * indicator. The signed-in user is seeded from ILogin.CurrentUser and later replaced through
 * SetNewUser, which LoginChanged and a successful LoginExecute both call on the UI dispatcher.
 * Event aggregator subscriptions live in a CompositeDisposable and are released in Dispose,
 * together with the LoginChanged handler. DisplayMainWindowPages, DisplayOnboarding and
 * ClearPassword are settable properties assigned after construction.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Security;
using System.Threading.Tasks;
using Domain.Messages;
using Domain.Statistics;
using LoggedInStatistic = Domain.Statistics.LoggedInStatistic;
using Library.Events;
using Library.Extensions;
using Library.File;
using Library.Presentation;
using Library.Scheduling;
using Newtonsoft.Json;
using Presentation.Contracts.Data;
using Presentation.Contracts.Interfaces;
using Service.Contracts.Data;
using Service.Contracts.Exceptions;
using Service.Contracts.Interfaces;
using ILogger = Service.Contracts.Interfaces.ILogger;

namespace Presentation.MainWindow
{
    public sealed class MenuBarViewModel : ViewModelBase, IDisposable
    {
        private static readonly string loginExceptionLogMessage = "An error occurred while attempting to login.";
        private static readonly string logoutExceptionLogMessage = "An error occurred while attempting to logout.";

        private readonly CompositeDisposable disposables = new CompositeDisposable();
        private readonly IDisplayExternalSites displayExternalSites;
        private readonly IEventAggregator events;
        private readonly ILogger logger;
        private readonly ILogin login;
        private readonly IShutdown shutdown;
        private readonly IUiDispatcher uiDispatcher;
        private readonly IResultDialogFactory resultDialogFactory;

        private string email;
        private string errorText;
        private bool isLoginOpen;
        private bool isLogoutOpen;
        private Domain.Account.User loggedInUser;
        /// <summary>
        /// Starts as true, and ClearData restores true after every successful login or logout.
        /// </summary>
        private bool stayLoggedIn = true;
        private bool documentTranslationCompleted;

        public MenuBarViewModel(
            IDisplayExternalSites displayExternalSites,
            IEventAggregator events,
            ILogger logger,
            ILogin login,
            IShutdown shutdown,
            IUiDispatcher uiDispatcher,
            IResultDialogFactory resultDialogFactory,
            ISchedulerChoice schedulers = null)
        {
            this.displayExternalSites = displayExternalSites ?? throw new ArgumentNullException(nameof(displayExternalSites));
            this.events = events ?? throw new ArgumentNullException(nameof(events));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.login = login ?? throw new ArgumentNullException(nameof(login));
            this.shutdown = shutdown ?? throw new ArgumentNullException(nameof(shutdown));
            this.uiDispatcher = uiDispatcher ?? throw new ArgumentNullException(nameof(uiDispatcher));
            this.resultDialogFactory = resultDialogFactory ?? throw new ArgumentNullException(nameof(resultDialogFactory));

            // Read before subscribing to LoginChanged, so the menu shows the current user from the
            // start.
            loggedInUser = this.login.CurrentUser;
            // Detached again in Dispose.
            this.login.LoginChanged += LoginChanged;

            CloseApp = new SimpleCommand(CloseAppExecute);
            CloseLogin = new SimpleCommand(CloseLoginExecute);
            Login = new SimpleAsyncCommand<SecureString>(LoginExecute);
            Logout = new SimpleAsyncCommand(LogoutExecute);
            // The page commands use ?. and do nothing until DisplayMainWindowPages is set.
            // ShowHelp has no such check, so DisplayOnboarding must be set before it runs.
            ShowAbout = new SimpleCommand(() => DisplayMainWindowPages?.ShowAbout());
            ShowProPage = new SimpleCommand(ShowDeepLProPageExecute);
            ShowFeedback = new SimpleCommand(ShowFeedbackExecute);
            ShowHelp = new SimpleCommand(() => DisplayOnboarding.Display());
            ShowPasswordForgottenPage = new SimpleCommand(ShowPasswordForgottenPageExecute);
            ShowPrivacy = new SimpleCommand(() => DisplayMainWindowPages?.ShowPrivacy());
            ShowSettings = new SimpleCommand(() => DisplayMainWindowPages?.ShowSettings());
            ShowTranslateDocument = new SimpleCommand(OnShowDocumentTranslation);

            // A login request switches to the translator page and opens the login popup.
            events.Observe<DisplayLogIn>()
                .Subscribe(_ =>
                {
                    DisplayMainWindowPages?.ShowTranslator();
                    IsLoginOpen = true;
                }).DisposeLaterBy(disposables);

            events.Observe<DocumentTranslationCompleted>()
                .Subscribe(_ => DocumentTranslationCompleted = true)
                .DisposeLaterBy(disposables);

            // Dropped files, file choice and translate-file requests all open the document
            // translation page. Translate-file requests count only when their path names an
            // existing file.
            events.Observe<FileDropped>()
                .Merge<Message>(events.Observe<ChooseFileToTranslate>())
                .Merge(events.Observe<TranslateFile>()
                             .Where(x => Path.IsExistingFile(x.Filepath)))
                .ObserveOn(schedulers?.MainScheduler ?? Scheduler.Immediate)
                .Subscribe(_ => OnShowDocumentTranslation())
                .DisposeLaterBy(disposables);
        }

        /// <summary>
        /// Resets the completed flag every time, even when DisplayMainWindowPages is still null and
        /// no page is shown.
        /// </summary>
        private void OnShowDocumentTranslation()
        {
            DisplayMainWindowPages?.ShowTranslateDocument();
            DocumentTranslationCompleted = false;
        }

        public IDisplayMainWindowPages DisplayMainWindowPages { get; set; }

        public IDisplayOnboarding DisplayOnboarding { get; set; }

        /// <summary>
        /// Clears the password input; every call site tolerates it being null.
        /// </summary>
        public Action ClearPassword { get; set; }

        public string EMail
        {
            get => email;
            set => SetAndRaisePropertyChanged(ref email, value);
        }

        public string ErrorText
        {
            get => errorText;
            set => SetAndRaisePropertyChanged(ref errorText, value);
        }

        /// <summary>
        /// Follows LoggedInUser, so LogoutExecute returns early while nobody is signed in.
        /// </summary>
        public bool IsLoggedIn => LoggedInUser?.IsLoggedIn ?? false;

        public bool IsLoginOpen
        {
            get => isLoginOpen;
            set => SetAndRaisePropertyChanged(ref isLoginOpen, value);
        }

        public bool IsLogoutOpen
        {
            get => isLogoutOpen;
            set => SetAndRaisePropertyChanged(ref isLogoutOpen, value);
        }

        public Domain.Account.User LoggedInUser
        {
            get => loggedInUser;
            set
            {
                SetAndRaisePropertyChanged(ref loggedInUser, value);
                // Raised on every set, because IsLoggedIn depends on the user.
                RaisePropertyChanged(nameof(IsLoggedIn));
            }
        }

        public bool StayLoggedIn
        {
            get => stayLoggedIn;
            set => SetAndRaisePropertyChanged(ref stayLoggedIn, value);
        }

        public bool DocumentTranslationCompleted
        {
            get => documentTranslationCompleted;
            set => SetAndRaisePropertyChanged(ref documentTranslationCompleted, value);
        }

        public SimpleCommand CloseApp { get; }

        public SimpleCommand CloseLogin { get; }

        public SimpleAsyncCommand<SecureString> Login { get; }

        public SimpleAsyncCommand Logout { get; }

        public SimpleCommand ShowAbout { get; }

        public SimpleCommand ShowFeedback { get; }

        public SimpleCommand ShowProPage { get; }

        public SimpleCommand ShowHelp { get; }

        public SimpleCommand ShowPasswordForgottenPage { get; }

        public SimpleCommand ShowPrivacy { get; }

        public SimpleCommand ShowSettings { get; }

        public SimpleCommand ShowTranslateDocument { get; }

        private void ClearData()
        {
            // The form reset goes through the UI dispatcher because its callers reach it after an
            // await.
            uiDispatcher.Invoke(() =>
            {
                ErrorText = string.Empty;
                EMail = string.Empty;
                StayLoggedIn = true;
                ClearPassword?.Invoke();
            });
        }

        private void CloseAppExecute()
        {
            var resultDialog = resultDialogFactory.Create();
            // Result is read as soon as Display returns; only Ok shuts down, and any other result
            // leaves the app running.
            resultDialog.Display();

            if (resultDialog.Result == DialogResult.Ok)
            {
                shutdown.Shutdown();
            }
        }

        private void CloseLoginExecute()
        {
            // Clears the password and error text and closes the popup, but the email stays as
            // typed.
            ClearPassword?.Invoke();
            IsLoginOpen = false;
            ErrorText = string.Empty;
        }

        private bool IsExceptionFatal(Exception ex)
        {
            // Errors whose source is a JsonException are logged as fatal, and all others are
            // logged as errors. The two logger calls take the exception and the message in
            // opposite order.
            return ex.IsSourceOfType<JsonException>();
        }

        private void LogException(Exception ex, string message)
        {
            if (IsExceptionFatal(ex))
            {
                logger.Fatal(ex, message);
            }
            else
            {
                logger.Error(message, ex);
            }
        }

        private void LoginChanged(object sender, LoginChangedEventArgs e)
        {
            // Hands the event's user to SetNewUser through the UI dispatcher.
            uiDispatcher.Invoke(() => SetNewUser(e.User));
        }

        private async Task LoginExecute(SecureString password)
        {
            try
            {
                // Clears the previous error before the attempt so that a stale message is not
                // shown while waiting.
                ErrorText = string.Empty;

                // Uses the stayLoggedIn field as it stands at the moment of the call.
                var result = await login.LoginAsync(new UserLogin(EMail, password), stayLoggedIn);

                // On success, the user is set and the popup closed first, then the form is reset,
                // and finally the logged-in statistic is published.
                SetNewUser(result);
                ClearData();
                events.Publish(new LoggedInStatistic());
            }
            catch (LoginException ex)
            {
                // Shows the exception's message as the popup's error text, then logs the exception
                // through LogException.
                uiDispatcher.Invoke(() => ErrorText = ex.Message);
                LogException(ex, loginExceptionLogMessage);
            }
        }

        private async Task LogoutExecute()
        {
            if (!IsLoggedIn)
            {
                return;
            }

            try
            {
                // LoggedInUser is not changed here; it changes only through SetNewUser, which
                // LoginChanged calls.
                await login.LogoutAsync();
                ClearData();
            }
            catch (LogoutException ex)
            {
                LogException(ex, logoutExceptionLogMessage);
            }
        }

        private void SetNewUser(Domain.Account.User user)
        {
            // Setting LoggedInUser also raises IsLoggedIn, and the login popup closes in the same
            // dispatcher call.
            uiDispatcher.Invoke(() =>
            {
                LoggedInUser = user;
                IsLoginOpen = false;
            });
        }

        private void ShowPasswordForgottenPageExecute()
        {
            displayExternalSites.ShowPasswordForgottenPage();
        }

        private void ShowDeepLProPageExecute()
        {
            // Passes null as the only argument.
            displayExternalSites.ShowProSite(null);
        }

        private void ShowFeedbackExecute()
        {
            displayExternalSites.ShowFeedbackSite();
        }

        public void Dispose()
        {
            // Disposes the three event aggregator subscriptions and detaches from LoginChanged, so
            // no further events reach this instance.
            disposables.Dispose();
            login.LoginChanged -= LoginChanged;
        }
    }
}
