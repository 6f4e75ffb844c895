/*
 * Logging for fatal errors and for errors with a message.
 */
using System;

namespace Service.Contracts.Interfaces
{
    public interface ILogger
    {
        void Fatal(Exception exception, string message = null);

        void Error(string message, Exception exception);
    }
}
