// A plain stand-in of the Android API (Mono.Android's Java.IO namespace) for running the app's own code under Mono:
// files are the host's files (paths under ActivityHost.DataDirectory), streams are .NET streams.
using System;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject { }
    public interface ICloseable : IJavaObject { void Close(); }

    public class File : Java.Lang.Object, ISerializable
    {
        public static readonly string Separator = System.IO.Path.DirectorySeparatorChar.ToString();
        public File(string pathname) { Path = pathname; }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent ?? "", child); }
        public File(File parent, string child) : this(parent?.Path, child) { }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
        /// <summary>
        /// Resolves the path to an absolute one before taking its directory, so new
        /// File("a.txt").Parent gives the current directory here, while Java's getParent works on
        /// the path as given and returns null when it names no parent.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        /// <summary>
        /// Any existing path counts as readable, and the same holds for CanWrite, with no
        /// permission check, unlike Java's canRead and canWrite, which also test the process's
        /// access rights.
        /// </summary>
        public bool CanRead() => Exists();
        public bool CanWrite() => Exists();
        public long Length() => IsFile ? new FileInfo(Path).Length : 0;
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Path)).ToUnixTimeMilliseconds() : 0;
        public bool Mkdirs() { if (Exists()) return false; Directory.CreateDirectory(Path); return true; }
        public bool CreateNewFile() { if (Exists()) return false; System.IO.File.Create(Path).Dispose(); return true; }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            if (Directory.Exists(Path) && !Directory.EnumerateFileSystemEntries(Path).Any()) { Directory.Delete(Path); return true; }
            return false;
        }
        public string[] List() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray() : null;
        public override string ToString() => Path;
        public static File CreateTempFile(string prefix, string suffix) => CreateTempFile(prefix, suffix, null);
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            // The prefix is not checked here, unlike Java, which throws IllegalArgumentException
            // for a prefix shorter than three characters; a null suffix gives ".tmp" in both.
            var f = new File(directory?.Path ?? System.IO.Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N") + (suffix ?? ".tmp"));
            f.CreateNewFile();
            return f;
        }
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class InterruptedIOException : IOException
    {
        public InterruptedIOException() { }
        public InterruptedIOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>A Java input stream over a .NET stream; Read answers -1 at the end, as Java's does.</summary>
    public class InputStream : Java.Lang.Object, ICloseable
    {
        protected readonly Stream stream;
        public InputStream(Stream stream) { this.stream = stream; }
        public virtual int Read() => stream.ReadByte();
        public virtual int Read(byte[] buffer) => Read(buffer, 0, buffer.Length);
        public virtual int Read(byte[] buffer, int offset, int length) { int n = stream.Read(buffer, offset, length); return n == 0 && length > 0 ? -1 : n; }
        public virtual void Close() => stream.Dispose();
        public int Available() => stream.CanSeek ? (int)(stream.Length - stream.Position) : 0;
    }

    public class BufferedInputStream : InputStream
    {
        public BufferedInputStream(Stream @in) : base(@in) { }
        /// <summary>
        /// The size is ignored and no buffer is added, so each read goes straight to the wrapped
        /// stream, unlike Java's BufferedInputStream, which reads ahead into a buffer of that size.
        /// </summary>
        public BufferedInputStream(Stream @in, int size) : base(@in) { }
    }

    public class FileInputStream : InputStream
    {
        readonly string path;
        public FileInputStream(File file) : base(System.IO.File.OpenRead(file.Path)) { path = file.Path; }
        public FileInputStream(string path) : base(System.IO.File.OpenRead(path)) { this.path = path; }
        /// <summary>The descriptor of the file read.</summary>
        public FileDescriptor FD => new FileDescriptor(path);
    }

    public class OutputStream : Java.Lang.Object, ICloseable
    {
        protected readonly Stream stream;
        public OutputStream(Stream stream) { this.stream = stream; }
        public virtual void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public virtual void Write(byte[] buffer, int offset, int count) => stream.Write(buffer, offset, count);
        public virtual void Write(int b) => stream.WriteByte((byte)b);
        public virtual void Flush() => stream.Flush();
        public virtual void Close() => stream.Dispose();
    }

    public class BufferedOutputStream : OutputStream
    {
        public BufferedOutputStream(Stream @out) : base(@out) { }
        /// <summary>
        /// The size is ignored and no buffer is added, so each write reaches the wrapped stream at
        /// once, unlike Java's BufferedOutputStream, which holds bytes until its buffer fills or
        /// Flush is called.
        /// </summary>
        public BufferedOutputStream(Stream @out, int size) : base(@out) { }
    }
}

namespace Java.Net
{
    public class SocketTimeoutException : Java.IO.InterruptedIOException
    {
        public SocketTimeoutException() { }
        public SocketTimeoutException(string msg) : base(msg) { }
    }

    public class URI : Java.Lang.Object
    {
        public URI(string str) { Value = str; }
        public string Value { get; }
        public override string ToString() => Value;
    }

    public class URL : Java.Lang.Object
    {
        public URL(string spec) { Value = spec; }
        public string Value { get; }
        public override string ToString() => Value;
    }
}

namespace Java.IO
{
    /// <summary>An open file's descriptor; here it names the host file it was opened on.</summary>
    public sealed class FileDescriptor : Java.Lang.Object
    {
        public FileDescriptor() { }
        internal FileDescriptor(string path) { Path = path; }
        internal string Path { get; }
    }

    /// <summary>A Java character reader over a .NET text reader.</summary>
    public abstract class Reader : Java.Lang.Object, ICloseable
    {
        internal readonly TextReader text;
        protected Reader(TextReader text) { this.text = text; }
        public virtual int Read() => text.Read();
        public virtual void Close() => text.Dispose();
    }

    public class FileReader : Reader
    {
        public FileReader(string fileName) : base(new StreamReader(fileName)) { }
        public FileReader(File file) : base(new StreamReader(file.Path)) { }
        public FileReader(FileDescriptor fd) : base(new StreamReader(fd.Path)) { }
    }

    /// <summary>ReadLine answers null at the end, as Java's does.</summary>
    public class BufferedReader : Reader
    {
        public BufferedReader(Reader @in) : base(@in.text) { }
        public BufferedReader(Reader @in, int size) : base(@in.text) { }
        public virtual string ReadLine() => text.ReadLine();
    }
}
