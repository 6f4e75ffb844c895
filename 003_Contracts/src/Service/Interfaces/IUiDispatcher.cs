using System;

namespace Service.Contracts.Interfaces
{
    public interface IUiDispatcher
    {
        /// <summary>
        /// Runs the action on the UI thread and returns when it is done.
        /// </summary>
        void Invoke(Action action);
    }
}
