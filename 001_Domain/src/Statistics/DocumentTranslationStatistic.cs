/*
 * Statistic of type "doctrans" with a kind and optional data about file type and target language.
 * Missing data becomes the shared None instance, and missing fields inside the data become empty
 * strings, so none of these values is null.
 */
namespace Domain.Statistics
{
    public sealed class DocumentTranslationStatisticData
    {
        public DocumentTranslationStatisticData(string fileType = null, string targetLanguage = null)
        {
            FileType = fileType ?? "";
            TargetLanguage = targetLanguage ?? "";
        }

        public static DocumentTranslationStatisticData None { get; } =
            new DocumentTranslationStatisticData();


        public string FileType { get; }
        public string TargetLanguage { get; }
    }

    public sealed class DocumentTranslationStatistic : Statistic
    {
        public DocumentTranslationStatistic(DocumentTranslationStatisticKind kind,
            DocumentTranslationStatisticData data = null) : base("doctrans")
        {
            Kind = kind;
            Data = data ?? DocumentTranslationStatisticData.None;
        }

        public DocumentTranslationStatisticKind Kind { get; }
        public DocumentTranslationStatisticData Data { get; }
    }
}
