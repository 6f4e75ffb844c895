/*
 * Exception for an invalid route configuration, with the usual four constructors; the protected
 * one restores it during deserialization. UrlRootsConfig.Verify throws it and keeps the original
 * failure as the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Domain.Configuration.Routing
{
    [Serializable]
    public class RoutesConfigurationException : Exception
    {
        public RoutesConfigurationException()
        {
        }

        public RoutesConfigurationException(string message)
            : base(message)
        {
        }

        public RoutesConfigurationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected RoutesConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
