/*
 * Separate contracts to restart the program, shut it down and report its version.
 */
namespace Presentation.Contracts.Interfaces
{
    public interface IRestart
    {
        void Restart();
    }

    public interface IShutdown
    {
        void Shutdown();
    }

    public interface IAppInfo
    {
        string SemanticVersion { get; }
    }
}
