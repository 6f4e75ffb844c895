/*
 * Logs a user in or out; LoginChanged reports changes and CurrentUser holds the user logged in
 * now.
 */
using System;
using System.Threading.Tasks;
using Domain.Account;
using Service.Contracts.Data;

namespace Service.Contracts.Interfaces
{
    public interface ILogin
    {
        event EventHandler<LoginChangedEventArgs> LoginChanged;

        User CurrentUser { get; }

        Task<User> LoginAsync(UserLogin userLogin, bool stayLoggedIn);

        Task LogoutAsync();
    }
}
