// Stand-in for the server that tells the newest version: reads it from newest-version.txt beside
// the program, if that file is there.
using System.IO;
using System.Threading.Tasks;
using Service.Update;

namespace Stubs
{
    public sealed class UpdateServer : IUpdateServer
    {
        public Task<string> GetNewestVersionAsync()
        {
            var file = Path.Combine(Library.File.Path.ExecutableDirectory, "newest-version.txt");
            return Task.FromResult(File.Exists(file) ? File.ReadAllText(file) : null);
        }
    }
}
