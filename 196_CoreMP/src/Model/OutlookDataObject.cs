using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Core.MP.Model
{
    /// <summary>
    /// Reads the contents of mail attachments dropped from Outlook: they come as indexed
    /// "FileContents" entries of the drop's COM data object (one per name of the
    /// "FileGroupDescriptor"), which DataObject.GetData cannot pick by index.
    /// </summary>
    public class OutlookDataObject
    {
        private readonly ComTypes.IDataObject _comDataObject;
        private readonly DataObject _data;

        public OutlookDataObject(DataObject data)
        {
            _comDataObject = data;
            _data = data;
        }

        /// <summary>Any drop's data (100's image viewer and folder tree hand on their drag events' data).</summary>
        public OutlookDataObject(IDataObject data)
            : this(data as DataObject ?? new DataObject(data))
        {
        }

        /// <summary>Whether the drop holds data of the format.</summary>
        public bool GetDataPresent(string format)
        {
            return _data != null && _data.GetDataPresent(format);
        }

        /// <summary>
        /// The drop's data of the format; for "FileGroupDescriptor" the attachments' names (read from the descriptor
        /// list: a count, then one 332-byte descriptor per file with its ANSI name at offset 72), for "FileContents"
        /// every attachment's bytes, in the names' order.
        /// </summary>
        public object GetData(string format)
        {
            if (format == "FileGroupDescriptor")
            {
                var stream = _data.GetData(format) as Stream;
                if (stream == null)
                    return new string[0];
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                var names = new string[BitConverter.ToInt32(bytes, 0)];
                for (int i = 0; i < names.Length; i++)
                {
                    int start = 4 + i * 332 + 72, end = start;
                    while (end < start + 260 && bytes[end] != 0) end++;
                    names[i] = System.Text.Encoding.Default.GetString(bytes, start, end - start);
                }
                return names;
            }
            if (format == "FileContents")
            {
                var names = (string[])GetData("FileGroupDescriptor");
                var contents = new MemoryStream[names.Length];
                for (int i = 0; i < names.Length; i++)
                    contents[i] = GetData(format, i);
                return contents;
            }
            return _data.GetData(format);
        }

        /// <summary>
        /// The bytes of entry <paramref name="index"/> of clipboard format <paramref name="format"/>,
        /// handed over as a stream or as global memory.
        /// </summary>
        public MemoryStream GetData(string format, int index)
        {
            var formatEtc = new ComTypes.FORMATETC
            {
                cfFormat = (short)DataFormats.GetDataFormat(format).Id,
                dwAspect = ComTypes.DVASPECT.DVASPECT_CONTENT,
                lindex = index,
                ptd = IntPtr.Zero,
                tymed = ComTypes.TYMED.TYMED_ISTREAM | ComTypes.TYMED.TYMED_HGLOBAL
            };
            ComTypes.STGMEDIUM medium;
            _comDataObject.GetData(ref formatEtc, out medium);
            try
            {
                if (medium.tymed == ComTypes.TYMED.TYMED_ISTREAM)
                {
                    var stream = (ComTypes.IStream)Marshal.GetObjectForIUnknown(medium.unionmember);
                    ComTypes.STATSTG stat;
                    stream.Stat(out stat, 1 /* STATFLAG_NONAME */);
                    var bytes = new byte[stat.cbSize];
                    stream.Read(bytes, bytes.Length, IntPtr.Zero);
                    Marshal.ReleaseComObject(stream);
                    return new MemoryStream(bytes);
                }
                if (medium.tymed == ComTypes.TYMED.TYMED_HGLOBAL)
                {
                    var size = (int)GlobalSize(medium.unionmember);
                    var bytes = new byte[size];
                    IntPtr pointer = GlobalLock(medium.unionmember);
                    try
                    {
                        Marshal.Copy(pointer, bytes, 0, size);
                    }
                    finally
                    {
                        GlobalUnlock(medium.unionmember);
                    }
                    return new MemoryStream(bytes);
                }
                throw new NotSupportedException("Storage medium " + medium.tymed + " is not read.");
            }
            finally
            {
                ReleaseStgMedium(ref medium);
            }
        }

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref ComTypes.STGMEDIUM medium);

        [DllImport("kernel32.dll")]
        private static extern UIntPtr GlobalSize(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GlobalUnlock(IntPtr hMem);
    }
}
