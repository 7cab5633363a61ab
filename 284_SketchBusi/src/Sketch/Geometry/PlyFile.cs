using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Sketch.Geometry
{
    /// <summary>
    /// A small reader of the PLY (Stanford polygon) file format, only what PointCloudImporter
    /// calls: the constructor reads the header from the stream, RequestPropertyFromElement names
    /// the scalar properties wanted, and Read reads the body (ascii, binary_little_endian or
    /// binary_big_endian) from where the header ended, adding each wanted value, converted, to its
    /// list. More information about the format: http://paulbourke.net/dataformats/ply/
    /// No library of the tree or of the package lists reads PLY, so it is written here.
    /// </summary>
    public class PlyFile
    {
        private class Property
        {
            public string Name;
            public string Type;
            public string ListCountType;   // null for a scalar property
            public Action<double> Sink;    // set when the property was requested
        }

        private class Element
        {
            public string Name;
            public long Count;
            public readonly List<Property> Properties = new List<Property>();
        }

        private readonly List<Element> _elements = new List<Element>();
        private string _format;

        /// <summary>Reads the header; the stream is left at the first byte of the body.</summary>
        public PlyFile(Stream stream)
        {
            string line = ReadHeaderLine(stream);
            if (line != "ply")
                throw new InvalidDataException("Not a PLY file.");

            while ((line = ReadHeaderLine(stream)) != null && line != "end_header")
            {
                var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    continue;
                switch (parts[0])
                {
                    case "format":
                        _format = parts[1];
                        break;
                    case "element":
                        _elements.Add(new Element { Name = parts[1], Count = long.Parse(parts[2], CultureInfo.InvariantCulture) });
                        break;
                    case "property":
                        if (_elements.Count == 0)
                            throw new InvalidDataException("PLY property before any element.");
                        var prop = parts[1] == "list"
                            ? new Property { ListCountType = parts[2], Type = parts[3], Name = parts[4] }
                            : new Property { Type = parts[1], Name = parts[2] };
                        _elements[_elements.Count - 1].Properties.Add(prop);
                        break;
                    // comment, obj_info and anything else carry nothing the reader needs
                }
            }
            if (line == null)
                throw new InvalidDataException("PLY header has no end_header.");
            if (_format != "ascii" && _format != "binary_little_endian" && _format != "binary_big_endian")
                throw new InvalidDataException("Unknown PLY format: " + _format);
        }

        /// <summary>
        /// Asks for the values of a scalar property of an element; Read adds each row's value to
        /// the list, converted to T. Only the first name is used (the importer asks for one at a
        /// time). A property the file does not have leaves the list empty.
        /// </summary>
        public void RequestPropertyFromElement<T>(string elementName, string[] propertyNames, List<T> values)
        {
            foreach (var element in _elements)
            {
                if (element.Name != elementName)
                    continue;
                foreach (var prop in element.Properties)
                {
                    if (prop.Name == propertyNames[0] && prop.ListCountType == null)
                        prop.Sink = v => values.Add((T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>Reads the body from the stream's current position (just after the header).</summary>
        public void Read(Stream stream)
        {
            if (_format == "ascii")
            {
                ReadAscii(stream);
                return;
            }

            bool bigEndian = _format == "binary_big_endian";
            var reader = new BinaryReader(stream);
            foreach (var element in _elements)
            {
                for (long row = 0; row < element.Count; row++)
                {
                    foreach (var prop in element.Properties)
                    {
                        if (prop.ListCountType != null)
                        {
                            long n = (long)ReadBinary(reader, prop.ListCountType, bigEndian);
                            for (long i = 0; i < n; i++)
                                ReadBinary(reader, prop.Type, bigEndian);
                            continue;
                        }
                        double v = ReadBinary(reader, prop.Type, bigEndian);
                        prop.Sink?.Invoke(v);
                    }
                }
            }
        }

        private void ReadAscii(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            IEnumerator tokens = Tokens(reader).GetEnumerator();
            foreach (var element in _elements)
            {
                for (long row = 0; row < element.Count; row++)
                {
                    foreach (var prop in element.Properties)
                    {
                        if (prop.ListCountType != null)
                        {
                            long n = (long)NextNumber(tokens);
                            for (long i = 0; i < n; i++)
                                NextNumber(tokens);
                            continue;
                        }
                        double v = NextNumber(tokens);
                        prop.Sink?.Invoke(v);
                    }
                }
            }
        }

        private static IEnumerable Tokens(StreamReader reader)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                foreach (var token in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                    yield return token;
            }
        }

        private static double NextNumber(IEnumerator tokens)
        {
            if (!tokens.MoveNext())
                throw new EndOfStreamException("PLY body ends early.");
            return double.Parse((string)tokens.Current, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static double ReadBinary(BinaryReader reader, string type, bool bigEndian)
        {
            switch (type)
            {
                case "char": case "int8": return reader.ReadSByte();
                case "uchar": case "uint8": return reader.ReadByte();
                case "short": case "int16": return BitConverter.ToInt16(ReadBytes(reader, 2, bigEndian), 0);
                case "ushort": case "uint16": return BitConverter.ToUInt16(ReadBytes(reader, 2, bigEndian), 0);
                case "int": case "int32": return BitConverter.ToInt32(ReadBytes(reader, 4, bigEndian), 0);
                case "uint": case "uint32": return BitConverter.ToUInt32(ReadBytes(reader, 4, bigEndian), 0);
                case "float": case "float32": return BitConverter.ToSingle(ReadBytes(reader, 4, bigEndian), 0);
                case "double": case "float64": return BitConverter.ToDouble(ReadBytes(reader, 8, bigEndian), 0);
                default: throw new InvalidDataException("Unknown PLY property type: " + type);
            }
        }

        /// <summary>Reads n bytes in the machine's order (BitConverter's).</summary>
        private static byte[] ReadBytes(BinaryReader reader, int n, bool bigEndian)
        {
            var bytes = reader.ReadBytes(n);
            if (bytes.Length != n)
                throw new EndOfStreamException("PLY body ends early.");
            if (bigEndian == BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>
        /// Reads one header line byte by byte, so the stream is not read past the header (the
        /// body may be binary). Returns null at the end of the stream.
        /// </summary>
        private static string ReadHeaderLine(Stream stream)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == '\n')
                    return sb.ToString().TrimEnd('\r').Trim();
                sb.Append((char)b);
            }
            return sb.Length > 0 ? sb.ToString().Trim() : null;
        }
    }
}
