/*
 * An address as one string: its path with any query appended.
 */
namespace Library.Url
{
    public interface IUrl
    {
        string FullPathWithQuery { get; }
    }
}
