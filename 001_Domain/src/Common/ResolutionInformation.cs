/*
 * Mutable pair of sizes, one for the screen and one for the window.
 */
namespace Domain.Common
{
    public sealed class ResolutionInformation
    {
        public Size ScreenInfo
        {
            get;
            set;
        }

        public Size WindowInfo
        {
            get;
            set;
        }
    }
}
