// Stand-in for Mono.Android's Java.IO: File over the real file system, and the IO exceptions.
namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);

        public bool Mkdirs()
        {
            if (IsDirectory)
            {
                return false;
            }
            // A failure throws here, as Directory.CreateDirectory does, where Java's mkdirs
            // returns false.
            System.IO.Directory.CreateDirectory(Path);
            return true;
        }

        public override string ToString() => Path;
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
}
