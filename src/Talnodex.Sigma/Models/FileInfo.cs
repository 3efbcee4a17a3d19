/*
 * Describes one stored file: its name, path, extension, byte size with a formatted display size,
 * and an icon name that defaults to "PDF". The Stream is skipped by JSON serialization, so it is
 * not saved and is null after deserializing.
 */
using System.IO;
using Talnodex.Sigma.Helpers;
using Newtonsoft.Json;

namespace Talnodex.Sigma.Models
{
    public class FileInfo : BaseDataObject
    {
        public string FileName { get; set; }

        public string FilePath { get; set; }

        public string Extension { get; set; }

        public long FileSize { get; set; }

        public string DisplayFileSize => FileSize.ToDisplaySize();

        public string Icon { get; set; } = "PDF";

        [JsonIgnore]
        public Stream Stream { get; set; }
    }
}
