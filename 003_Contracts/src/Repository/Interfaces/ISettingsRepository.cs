using Domain.Configuration;

namespace Repository.Contracts.Interfaces
{
    public interface ISettingsRepository
    {
        bool IsInitialized { get; }

        /// <summary>
        /// The one shared settings instance, loaded on first use.
        /// </summary>
        Settings GetSettings();

        void SaveSettings();

        void AddProcessToBlacklist(ProcessInfo processInfo);

        void RemoveProcessFromBlacklist(ProcessInfo processInfo);
    }
}
