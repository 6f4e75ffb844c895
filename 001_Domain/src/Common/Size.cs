/*
 * Immutable width-and-height pair, with Empty as a shared 0-by-0 instance; values are not checked,
 * so negative values are accepted.
 */
namespace Domain.Common
{
    public sealed class Size
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public static Size Empty { get; } = new Size(0, 0);

        public int Width
        {
            get;
        }

        public int Height
        {
            get;
        }
    }
}
