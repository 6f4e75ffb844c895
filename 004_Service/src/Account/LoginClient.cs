/*
 * Signs a user in or out through an account server and mirrors the result into the shared settings
 * store. The constructor restores the user from the saved settings. An empty or missing token
 * there means signed out. Login and logout both go through one private step. It writes the saved
 * fields and persists them. Only after the save succeeds does it set the current user and raise
 * the change event, so a failed save leaves CurrentUser and listeners untouched.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Domain.Account;
using Repository.Contracts.Exceptions;
using Repository.Contracts.Interfaces;
using Service.Contracts.Data;
using Service.Contracts.Exceptions;
using Service.Contracts.Interfaces;

namespace Service.Account
{
    /// <summary>
    /// Signs in through the account server. With "stay logged in" the user is kept in the saved
    /// settings, so the next start is signed in too.
    /// </summary>
    public sealed class LoginClient : ILogin
    {
        private readonly IAccountServer server;
        private readonly ISettingsRepository settingsRepository;

        public LoginClient(IAccountServer server, ISettingsRepository settingsRepository)
        {
            this.server = server ?? throw new ArgumentNullException(nameof(server));
            this.settingsRepository = settingsRepository ?? throw new ArgumentNullException(nameof(settingsRepository));

            var settings = settingsRepository.GetSettings();
            // The token alone decides whether a session is restored; without one, the other saved
            // fields are ignored and the user starts as User.None.
            CurrentUser = string.IsNullOrEmpty(settings.UserToken)
                ? User.None
                : new User(settings.UserEMail, settings.UserId, settings.UserName, settings.UserToken);
        }

        public event EventHandler<LoginChangedEventArgs> LoginChanged;

        public User CurrentUser { get; private set; }

        public async Task<User> LoginAsync(UserLogin userLogin, bool stayLoggedIn)
        {
            // NetworkCredential reads the password of userLogin back as a plain string before it
            // is passed to the server.
            var password = new NetworkCredential(string.Empty, userLogin.Password).Password;
            var user = await server.SignInAsync(userLogin.EMail, password);
            // Without stayLoggedIn the session is live now, but User.None is what gets saved, so
            // the next start comes up signed out.
            Keep(user, stayLoggedIn ? user : User.None, e => new LoginException(e.Message, e));
            return user;
        }

        public Task LogoutAsync()
        {
            Keep(User.None, User.None, e => new LogoutException(e.Message, e));
            return Task.CompletedTask;
        }

        private void Keep(User user, User saved, Func<RepositoryException, Exception> failure)
        {
            var settings = settingsRepository.GetSettings();
            settings.UserEMail = saved.EMail;
            settings.UserId = saved.Id;
            settings.UserName = saved.Name;
            settings.UserToken = saved.Token;
            try
            {
                settingsRepository.SaveSettings();
            }
            catch (RepositoryException e)
            {
                // The factory picks the exception type for each caller, so login and logout
                // failures carry the repository message under their own type.
                throw failure(e);
            }

            CurrentUser = user;
            LoginChanged?.Invoke(this, new LoginChangedEventArgs(user));
        }
    }
}
