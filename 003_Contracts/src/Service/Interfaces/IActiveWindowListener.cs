/*
 * Raises ActiveWindowChanged with the newly focused window and its process.
 */
using System;
using Service.Contracts.Data;

namespace Service.Contracts.Interfaces
{
    public interface IActiveWindowListener
    {
        event EventHandler<ActiveWindow> ActiveWindowChanged;
    }
}
