using System;

namespace Repository.Contracts.Exceptions
{
    /// <summary>
    /// Reading or writing a store failed; the cause is the inner exception.
    /// </summary>
    public class RepositoryException : Exception
    {
        public RepositoryException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
