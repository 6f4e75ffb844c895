/*
 * Message carrying the path of a file to translate. The path must not be null.
 */
using System;

namespace Domain.Messages
{
    public sealed class TranslateFile : Message {
        public TranslateFile(string filepath) {
            Filepath = filepath ?? throw new ArgumentNullException(nameof(filepath));
        }

        public string Filepath { get; }
    }
}
