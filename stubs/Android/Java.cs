// Stands in for Mono.Android's Java.Lang.Object and Java.IO.File (on the real file system).
using System;
using System.IO;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string _path;

        public File(string path)
        {
            _path = path;
        }

        public string AbsolutePath => Path.GetFullPath(_path);

        public bool Exists() => System.IO.File.Exists(_path) || Directory.Exists(_path);

        public bool SetReadable(bool readable)
        {
            // files on this machine are readable by the app already
            return Exists();
        }

        // Milliseconds since 1970-01-01 UTC; 0 when the file does not exist, as Java does.
        public long LastModified()
        {
            if (!Exists())
            {
                return 0;
            }
            var utc = Directory.Exists(_path) ? Directory.GetLastWriteTimeUtc(_path) : System.IO.File.GetLastWriteTimeUtc(_path);
            return new DateTimeOffset(utc).ToUnixTimeMilliseconds();
        }

        public override string ToString() => _path;
    }
}
