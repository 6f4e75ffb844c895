using System;

namespace Library.Extensions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// True when the exception or one of its inner exceptions is a T.
        /// </summary>
        public static bool IsSourceOfType<T>(this Exception exception) where T : Exception
        {
            for (var current = exception; current != null; current = current.InnerException)
            {
                if (current is T)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
