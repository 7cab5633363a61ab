using System.IO;

namespace Sketch.Geometry
{
    /// <summary>
    /// Reads a text file line by line from its content in memory.
    /// </summary>
    internal class StreamParser : IDisposable
    {
        private StreamReader _stream;

        public StreamParser(string fileName, byte[] fileData)
        {
            FileName = fileName;
            // The whole file is already in memory, and the StreamReader picks its encoding from
            // any BOM or uses UTF-8.
            _stream = new StreamReader(new MemoryStream(fileData));
        }

        public string FileName { get; }

        public bool EndOfStream => _stream.EndOfStream;

        public LineParser NextLine()
        {
            // ReadLine returns null only at the end; callers check EndOfStream first.
            return new LineParser(_stream.ReadLine());
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }
}
