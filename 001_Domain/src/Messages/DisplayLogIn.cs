/*
 * Carries no data; receivers react to its type alone.
 */
namespace Domain.Messages
{
    public sealed class DisplayLogIn : Message {
        public DisplayLogIn() { }
    }
}
