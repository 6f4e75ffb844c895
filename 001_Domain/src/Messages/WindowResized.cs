/*
 * Message carrying the new width and height of a window as doubles.
 */
namespace Domain.Messages
{
    public sealed class WindowResized : Message {
        public double Width { get; }
        public double Height { get; }

        public WindowResized(double width, double height)
        {
            Width = width;
            Height = height;
        }
    }
}
