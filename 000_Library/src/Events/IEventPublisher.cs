/*
 * Lets code send a typed message without being able to observe any.
 */
namespace Library.Events
{
    public interface IEventPublisher
    {
        void Publish<T>(T message);
    }
}
