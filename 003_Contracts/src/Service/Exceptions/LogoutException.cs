/*
 * Signals a failed logout; an inner exception may give the cause.
 */
using System;

namespace Service.Contracts.Exceptions
{
    public class LogoutException : Exception
    {
        public LogoutException(string message, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
