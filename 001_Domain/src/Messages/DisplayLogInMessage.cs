/*
 * Message type with no members and no Statistic base class.
 */
namespace Domain.Messages
{
    public sealed class DisplayLogInMessage
    {
        public DisplayLogInMessage()
        {
        }
    }
}
