// Stands in for the Android part of Xam.Plugin.FilePicker: IOUtil.GetMimeType.
using System;
using System.IO;

namespace Plugin.FilePicker
{
    public static class IOUtil
    {
        public static string GetMimeType(string url)
        {
            return string.Equals(Path.GetExtension(url), ".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf" : "*/*";
        }
    }
}
