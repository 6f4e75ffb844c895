/*
 * Plain pair of Id and Key strings for a document.
 */
namespace Domain.DocumentTranslation
{
    public sealed class DocumentKey {
        public DocumentKey() { }
        public string Id { get; set; }
        public string Key { get; set; }
    }
}
