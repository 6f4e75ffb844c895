/*
 * Carries the User with which the LoginChanged event reports a change.
 */
using System;
using Domain.Account;

namespace Service.Contracts.Data
{
    public sealed class LoginChangedEventArgs : EventArgs
    {
        public LoginChangedEventArgs(User user)
        {
            User = user;
        }

        public User User { get; }
    }
}
