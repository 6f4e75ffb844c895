namespace Repository.Contracts.Interfaces
{
    /// <summary>
    /// Whether the program starts with the system.
    /// </summary>
    public interface IAutoRunRepository
    {
        bool IsAutorunEnabled();

        void EnableAutoRun();

        void DisableAutoRun();
    }
}
