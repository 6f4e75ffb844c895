using System;
using System.Diagnostics;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Library.Scheduling;
using Presentation.Contracts.Interfaces;

namespace App.Platform
{
    /// <summary>
    /// The scheduler of the UI thread; made on that thread.
    /// </summary>
    public sealed class SchedulerChoice : ISchedulerChoice
    {
        public IScheduler MainScheduler { get; } = new SynchronizationContextScheduler(SynchronizationContext.Current);
    }

    /// <summary>
    /// Removes the tray icon and ends the message loop.
    /// </summary>
    public sealed class Shutdown : IShutdown
    {
        private readonly NotifyIcon notifyIcon;

        public Shutdown(NotifyIcon notifyIcon)
        {
            this.notifyIcon = notifyIcon;
        }

        void IShutdown.Shutdown()
        {
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            System.Windows.Forms.Application.Exit();
        }
    }

    /// <summary>
    /// Starts the program anew with the same runtime, then ends this one.
    /// </summary>
    public sealed class Restart : IRestart
    {
        private readonly IShutdown shutdown;

        public Restart(IShutdown shutdown)
        {
            this.shutdown = shutdown;
        }

        void IRestart.Restart()
        {
            var startInfo = ProgramCommand.Create();
            startInfo.UseShellExecute = false;
            Process.Start(startInfo)?.Dispose();
            shutdown.Shutdown();
        }
    }

    public sealed class AppInfo : IAppInfo
    {
        public string SemanticVersion { get; } = Assembly.GetEntryAssembly().GetName().Version.ToString(3);
    }
}
