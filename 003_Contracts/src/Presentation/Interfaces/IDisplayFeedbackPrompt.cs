/*
 * Lets code close the feedback prompt through an interface.
 */
namespace Presentation.Contracts.Interfaces
{
    public interface IDisplayFeedbackPrompt
    {
        void Close();
    }
}
