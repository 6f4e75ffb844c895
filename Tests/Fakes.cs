using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Account;
using Library.Scheduling;
using Library.Url;
using Presentation.Contracts.Interfaces;
using Repository.Contracts.Interfaces;
using Service.Account;
using Service.Contracts.Exceptions;
using Service.Contracts.Interfaces;

namespace Tests
{
    internal sealed class Clock : ITimeProvider
    {
        /// <summary>
        /// A fixed start in UTC, so times derived in tests, such as a pause ending one hour later,
        /// compare exactly.
        /// </summary>
        public DateTimeOffset Now { get; set; } = new DateTimeOffset(2026, 12, 13, 10, 0, 0, TimeSpan.Zero);
    }

    internal sealed class Recorder : IDisplayExternalSites, ILogger, IShutdown, IUiDispatcher, IResultDialogFactory, IDispatcherTimerFactory, IAutoRunRepository
    {
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// Must be set before anything asks for a dialog, since Create calls it without a check.
        /// </summary>
        public Func<IResultDialog> Dialog { get; set; }

        public void ShowFeedbackSite() => Calls.Add("feedback");

        public void ShowPasswordForgottenPage() => Calls.Add("password");

        public void ShowProSite(UrlQuery query) => Calls.Add("pro");

        public void Fatal(Exception exception, string message = null) => Calls.Add("fatal");

        public void Error(string message, Exception exception) => Calls.Add("error");

        public void Shutdown() => Calls.Add("shutdown");

        /// <summary>
        /// Runs the action at once on the calling thread, so UI work happens synchronously in
        /// tests.
        /// </summary>
        public void Invoke(Action action) => action();

        public IResultDialog Create() => Dialog();

        /// <summary>
        /// Returns an inert timer: the tick action is dropped and never called.
        /// </summary>
        public IDispatcherTimer Create(TimeSpan interval, Action tick) => new Timer { Interval = interval };

        /// <summary>
        /// Autorun state is kept as "autorun" entries in Calls. Remove drops only one entry, so two
        /// enables followed by one disable still report autorun as enabled.
        /// </summary>
        public bool IsAutorunEnabled() => Calls.Contains("autorun");

        public void EnableAutoRun() => Calls.Add("autorun");

        public void DisableAutoRun() => Calls.Remove("autorun");

        private sealed class Timer : IDispatcherTimer
        {
            public TimeSpan Interval { get; set; }

            public void Start() { }

            public void Stop() { }

            public void Restart() { }
        }
    }

    internal sealed class AccountServer : IAccountServer
    {
        /// <summary>
        /// The throw sits in a non-async body, so a wrong pair throws at the call itself rather
        /// than returning a faulted task.
        /// </summary>
        public Task<User> SignInAsync(string eMail, string password) =>
            eMail == "anna@example.test" && password == "secret"
                ? Task.FromResult(new User(eMail, 7, "Anna", "token-7"))
                : throw new LoginException("wrong pair");
    }
}
