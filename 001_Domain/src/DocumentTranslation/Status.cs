/*
 * Six states with implicit values 0 to 5, from Waiting first to Removed last.
 */
namespace Domain.DocumentTranslation
{
    public enum Status
    {
        Waiting,

        Translating,

        Done,

        Failed,

        Cancelled,

        Removed
    }
}
