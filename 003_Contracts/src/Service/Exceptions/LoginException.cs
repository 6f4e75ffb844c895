/*
 * Signals a failed login; an inner exception may give the cause.
 */
using System;

namespace Service.Contracts.Exceptions
{
    public class LoginException : Exception
    {
        public LoginException(string message, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
