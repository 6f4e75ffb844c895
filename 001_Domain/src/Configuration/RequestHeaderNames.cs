/*
 * Holds the names of two HTTP request headers as shared values.
 */
namespace Domain.Configuration
{
    public static class RequestHeaderNames
    {
        public static string UserAgent { get; } = "User-Agent";
        public static string UserIdentity { get; } = "X-Instance";
    }
}
