/*
 * Carries no data; receivers react to its type alone.
 */
namespace Domain.Messages
{
    public sealed class ChooseFileToTranslate : Message {
        public ChooseFileToTranslate() { }
    }
}
