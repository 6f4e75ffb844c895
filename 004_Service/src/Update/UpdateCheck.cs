using System;
using System.Threading.Tasks;
using Presentation.Contracts.Interfaces;
using Presentation.MainWindow;

namespace Service.Update
{
    /// <summary>
    /// Asks the update server for the newest version; a newer one than this gets a notice.
    /// </summary>
    public sealed class UpdateCheck
    {
        private readonly IUpdateServer server;
        private readonly IAppInfo appInfo;
        private readonly IRestart restart;

        public UpdateCheck(IUpdateServer server, IAppInfo appInfo, IRestart restart)
        {
            this.server = server ?? throw new ArgumentNullException(nameof(server));
            this.appInfo = appInfo ?? throw new ArgumentNullException(nameof(appInfo));
            this.restart = restart ?? throw new ArgumentNullException(nameof(restart));
        }

        /// <summary>
        /// The notice for a newer version, or null.
        /// </summary>
        public async Task<NewVersionNotificationViewModel> CheckAsync()
        {
            var newest = await server.GetNewestVersionAsync();
            return Version.TryParse(newest?.Trim(), out var newestVersion)
                   && newestVersion > Version.Parse(appInfo.SemanticVersion)
                ? new NewVersionNotificationViewModel(restart, newest.Trim())
                : null;
        }
    }

    /// <summary>
    /// The server that tells the newest version.
    /// </summary>
    public interface IUpdateServer
    {
        /// <summary>
        /// The newest version, or null when it is not known.
        /// </summary>
        Task<string> GetNewestVersionAsync();
    }
}
