/*
 * Declares a contract with a single parameterless Display method that returns nothing.
 */
namespace Presentation.Contracts.Interfaces
{
    public interface IDisplayOnboarding
    {
        void Display();
    }
}
