using Presentation.Contracts.Data;

namespace Presentation.Contracts.Interfaces
{
    public interface IResultDialogFactory
    {
        IResultDialog Create();
    }

    public interface IResultDialog
    {
        /// <summary>
        /// Shows the dialog and returns once it is answered.
        /// </summary>
        void Display();

        DialogResult Result { get; }
    }
}
