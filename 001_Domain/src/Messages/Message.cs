/*
 * Abstract base for message types. Its protected constructor allows only subclasses to be created.
 */
namespace Domain.Messages
{
    public abstract class Message { protected Message() { } }
}
