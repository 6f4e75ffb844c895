/*
 * Message carrying the path of a dropped file. The path must not be null.
 */
using System;

namespace Domain.Messages
{
    public sealed class FileDropped : Message {
        public FileDropped(string filepath) {
            Filepath = filepath ?? throw new ArgumentNullException(nameof(filepath));
        }

        public string Filepath { get; }
    }
}
