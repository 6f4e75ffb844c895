/*
 * Lets callers close something without depending on its concrete type.
 */
namespace Presentation.Contracts.Interfaces
{
    public interface ICloseable
    {
        void Close();
    }
}
