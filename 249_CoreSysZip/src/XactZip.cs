/*
 * Reads, edits and writes ZIP archives held either in a file or in a byte array, and extracts them
 * to disk. Load finds the end-of-central-directory record by scanning backwards, splits the
 * central directory into ZipCentralHeader objects and keeps a second copy of each as an untouched
 * snapshot. Edits do not touch the source at once: new entries are appended with Added set and
 * their data held in memory, replaced or removed loaded entries are flagged Deleted, and reads of
 * loaded entries go back to the source through OldOffset. Saving writes live entries in list
 * order, recomputes offsets with ResetPositions, then writes the central records and the end
 * record. The output goes either to a new stream or to the same file, truncated in place when only
 * trailing entries changed, and a save with reset makes the written output the new source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Core.Sys.NoRes;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using Jalterel.Core.ResourceStrings.General;
using ZipEntry = ICSharpCode.SharpZipLib.Zip.ZipEntry;

namespace Core.Sys.Zip
{
    public class XactZip
    {
        /// <summary>
        /// Working list of entries in archive order. Deleted entries stay in it, flagged, until
        /// ResetHeaders removes them after a save, so every pass over it must skip Deleted headers
        /// itself.
        /// </summary>
        private readonly List<ZipCentralHeader> _centralHeaders = new List<ZipCentralHeader>();
        /// <summary>
        /// Snapshot of the headers as first loaded, filled only by AddCH. AddFile looks names up
        /// here to decide whether an unchanged file keeps its old timestamp.
        /// </summary>
        private readonly List<ZipCentralHeader> _originalCentralHeaders = new List<ZipCentralHeader>();

        /// <summary>
        /// One compression provider shared by every instance and by the static helpers; it is
        /// created once in the static constructor.
        /// </summary>
        private static readonly VelroFenZipCompressionStreamProvider _provider;
        /// <summary>
        /// In-memory archive source; when set and non-empty it takes priority over Filename in
        /// GetReadStream.
        /// </summary>
        private byte[] _zipData;
        /// <summary>
        /// Parsed end-of-central-directory record. It must be non-null before ResetPositions, Write
        /// or GetTotalLength run, which is why every add path creates an empty one on demand.
        /// </summary>
        private ZipDirHeader _zipDirHeader;

        static XactZip()
        {
            _provider = new AgXactZipCompression();
        }

        /// <summary>
        /// Progress callback; setting abort to true through the ref parameter makes
        /// WriteUncompressed stop and report a user abort.
        /// </summary>
        public delegate void ProgressHandler(XactZip zip, int current, string currentName, int total, ref bool abort);

        private ProgressHandler _progressHandler;
        private string _mustStartWith;
        private List<string> _mustContain;
        private List<string> _mayNotContain;

        /// <summary>
        /// True only when an end record has been parsed or created and a byte array or an existing
        /// file is available to read entry data from.
        /// </summary>
        public bool IsLoaded
        {
            get { return _zipDirHeader != null && (_zipData != null || (!string.IsNullOrEmpty(Filename) && File.Exists(Filename))); }
        }

        public int Count
        {
            get { return _centralHeaders.Count; }
        }

        /// <summary>
        /// Counts only live entries, whereas Count also includes entries flagged Deleted that are
        /// still waiting for a save.
        /// </summary>
        public int UndeletedCount
        {
            get
            {
                int count = 0;
                foreach (ZipCentralHeader header in _centralHeaders)
                {
                    if (!header.Deleted)
                        count++;
                }
                return count;
            }
        }

        public string Filename { get; private set; }

        /// <summary>
        /// Clears the snapshot as well, so a new Load starts with no memory of the previous
        /// archive's original timestamps.
        /// </summary>
        private void ClearHeaders()
        {
            _zipDirHeader = null;
            _centralHeaders.Clear();
            _originalCentralHeaders.Clear();
        }

        /// <summary>
        /// Points the instance at a file, dropping any in-memory bytes, then parses its directory.
        /// </summary>
        public bool Load(string filename, [CanBeNull] out string reason)
        {
            ResetReadStream(filename);
            return Load(out reason);
        }

        /// <summary>
        /// Points the instance at a byte array, dropping any file name, then parses its directory.
        /// </summary>
        public bool Load(byte[] data, [CanBeNull] out string reason)
        {
            ResetReadStream(data);
            return Load(out reason);
        }

        /// <summary>
        /// Parses the central directory of the current source. Returns false with a resource-string
        /// reason when the source cannot be opened, no end record is found or any read throws; the
        /// stream is disposed in every case by the finally block.
        /// </summary>
        private bool Load([CanBeNull]out string reason)
        {
            reason = string.Empty;
            ClearHeaders();
            Stream readStream;
            if (!GetReadStream(out readStream))
            {
                reason = RS.GZ_COULD_NOT_READ_ZIP_STREAM;
                return false;
            }
            try
            {
                // The end record is at least 22 bytes, so the search starts 22 bytes before the
                // end. A source shorter than that makes Seek throw and lands in the catch.
                readStream.Seek(-22, SeekOrigin.End);

                int count = 4;
                byte[] buffer = new byte[count];
                const int maxZipEntries = 65535;
                // Lower bound of the backward search: 65535 bytes before the smallest possible end
                // record, clamped to 0 for short sources.
                long floor = Math.Max(0, readStream.Length - 22 - maxZipEntries);

                // Each pass reads four bytes and compares them with the end-record signature from
                // the ZIP format.
                while (readStream.Position > floor)
                {
                    readStream.Read(buffer, 0, count);
                    if (buffer[0] == 0x50 && buffer[1] == 0x4B && buffer[2] == 0x05 && buffer[3] == 0x06)
                    {
                        readStream.Seek(-count, SeekOrigin.Current);
                        break;
                    }
                    // Reading advanced the position by 4, so stepping back 5 starts the next read
                    // one byte earlier. For a 1000-byte file the reads start at 978, then 977,
                    // then 976, and so on.
                    readStream.Seek(-5, SeekOrigin.Current); // try to seek just past the next byte of interest
                }

                // Reaching the floor without a break means no signature was found in the search
                // window.
                if (readStream.Position == floor)
                {
                    reason = RS.GZ_COULD_NOT_FIND_CENTRAL_DIRECTORY;
                    return false;
                }

                // Everything from the signature to the end of the source, including any trailing
                // comment, is handed to ZipDirHeader.
                count = (int)(readStream.Length - readStream.Position);
                buffer = new byte[count];
                readStream.Read(buffer, 0, count);
                _zipDirHeader = new ZipDirHeader(buffer);

                // Tracks how many bytes from the end have been accounted for, so the central
                // directory can be located relative to the end of the source.
                long currentLength = count;

                count = (int)_zipDirHeader.CHLength;
                currentLength += count;
                // The central directory sits directly before the end record. For a 1000-byte file
                // with a 22-byte end record and CHLength 92, this seeks to offset 886 and reads 92
                // bytes.
                readStream.Seek(-currentLength, SeekOrigin.End);
                buffer = new byte[count];
                readStream.Read(buffer, 0, count);

                // InitCH fills both header lists, and InitLocalExtras needs those headers'
                // OldOffset values, so the order of these two calls matters.
                InitCH(buffer);
                InitLocalExtras();
            }
            catch
            {
                reason = RS.GZ_ERROR_READING_ZIP_ARCHIVE;
                return false;
            }
            finally
            {
                readStream.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Opens a fresh stream on each call, preferring the byte array over the file; the caller
        /// owns and must dispose it. Open errors are swallowed and reported only as false.
        /// </summary>
        private bool GetReadStream(out Stream readStream)
        {
            readStream = null;
            try
            {
                if (_zipData != null && _zipData.Length > 0)
                {
                    readStream = new MemoryStream(_zipData);
                    return true;
                }
                if (!string.IsNullOrEmpty(Filename) && File.Exists(Filename))
                {
                    readStream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return true;
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// The file and byte-array sources are mutually exclusive; setting one clears the other.
        /// </summary>
        private void ResetReadStream(string filename)
        {
            Filename = filename;
            _zipData = null;
        }

        private void ResetReadStream(byte[] data)
        {
            Filename = null;
            _zipData = data;
        }

        /// <summary>
        /// Returns an entry's complete local record (local header plus compressed data) ready to
        /// copy into a new archive. For added entries it is built from memory; for loaded entries
        /// it is read from the source at OldOffset. Returns null when the source cannot be opened.
        /// </summary>
        private byte[] ReadRawFile([NotNull]ZipCentralHeader ch)
        {
            Debug.Assert(IsLoaded);

            if (ch.Added)
            {
                byte[] bytes = ch.GetCompressedData();

                if (bytes == null)
                {
                    bytes = new byte[0];
                }
                byte[] localHeader = ch.GetLocalHeader();
                byte[] data = new byte[localHeader.Length + ch.CompressedLength];
                Array.Copy(localHeader, data, localHeader.Length);
                Array.Copy(bytes, 0, data, localHeader.Length, (int)ch.CompressedLength);
                return data;
            }
            Stream readStream;
            if (GetReadStream(out readStream))
            {
                try
                {
                    readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                    byte[] header = new byte[30];
                    readStream.Read(header, 0, 30);
                    // Bytes 26 and 28 of the 30-byte fixed local header hold the file-name and
                    // extra-field lengths. A name of 8 bytes and no extra field give 38, so with
                    // 100 compressed bytes the method reads 138 bytes.
                    int lens = 30 + (int)Sys.SysConvert.ArrayTo2ByteUInt(header, 26) + (int)Sys.SysConvert.ArrayTo2ByteUInt(header, 28);
                    readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                    int count = lens + (int)ch.CompressedLength;
                    byte[] data = new byte[count];
                    readStream.Read(data, 0, count);
                    return data;
                }
                finally
                {
                    readStream.Dispose();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a stream positioned at the first byte of an entry's compressed data, or null
        /// when the source cannot be opened. For loaded entries this is the open source stream
        /// itself, so the caller must dispose it, as every caller here does with using.
        /// </summary>
        [CanBeNull]
        private Stream ReadRawData([NotNull]ZipCentralHeader ch)
        {
            Debug.Assert(IsLoaded);

            if (ch.Added)
            {
                byte[] data = ch.GetCompressedData() ?? new byte[0];
                return new MemoryStream(data);
            }
            Stream readStream;
            if (GetReadStream(out readStream))
            {
                readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                byte[] header = new byte[30];
                readStream.Read(header, 0, 30);
                long lens = Sys.SysConvert.ArrayTo2ByteUInt(header, 26) + Sys.SysConvert.ArrayTo2ByteUInt(header, 28);
                // Skips the variable-length name and extra field so the returned stream starts
                // exactly at the data.
                readStream.Seek(lens, SeekOrigin.Current);
                return readStream;
            }
            return null;
        }

        public ZipCentralHeader GetHeaderByName(string name)
        {
            return GetHeaderByName(_centralHeaders, name);
        }

        public ZipCentralHeader GetOriginalHeaderByName(string name)
        {
            return GetHeaderByName(_originalCentralHeaders, name);
        }

        /// <summary>
        /// Matches by CompareName, so names that GetCompareName maps to the same value are treated
        /// as the same entry. Deleted headers are skipped and the first live match wins.
        /// </summary>
        private static ZipCentralHeader GetHeaderByName([CanBeNull] IEnumerable<ZipCentralHeader> headers, string name)
        {
            if (headers != null)
            {
                var compareName = ZipCentralHeader.GetCompareName(name);
                foreach (ZipCentralHeader header in headers)
                {
                    if (!header.Deleted && header.CompareName == compareName)
                    {
                        return header;
                    }
                }
            }
            return null;
        }

        public bool ContainsFile(string name)
        {
            return GetHeaderByName(name) != null;
        }

        /// <summary>
        /// Returns the uncompressed bytes of a live entry, or null when the name is not found or
        /// the source cannot be opened.
        /// </summary>
        public byte[] ReadFile(string name)
        {
            Debug.Assert(IsLoaded);

            ZipCentralHeader header = GetHeaderByName(name);
            if (header != null)
            {
                using (Stream readStream = ReadRawData(header))
                {
                    if (readStream != null)
                    {
                        if (header.IsCompressed)
                        {
                            // The result array has the size recorded in the header; the provider
                            // writes into a growing MemoryStream and at most that many bytes are
                            // copied out.
                            byte[] result = new byte[header.UncompressedLength];
                            using (MemoryStream ms = new MemoryStream())
                            {
                                DecompressStream(readStream, ms, (int)header.UncompressedLength);
                                ms.Seek(0, SeekOrigin.Begin);
                                ms.Read(result, 0, result.Length);
                            }
                            return result;
                        }
                        else
                        {
                            // Stored entries are copied as is, reading the recorded uncompressed
                            // length straight from the data position.
                            var uncompressedData = new byte[header.UncompressedLength];
                            readStream.Read(uncompressedData, 0, uncompressedData.Length);
                            return uncompressedData;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for null input; otherwise the result is exactly length bytes long, taken
        /// from the start of the decompressed output.
        /// </summary>
        public static byte[] DecompressByteArray([CanBeNull]byte[] compressed, int length)
        {
            if (compressed != null)
            {
                using (MemoryStream compressedStream = new MemoryStream(compressed))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        _provider.Decompress(compressedStream, ms, length);
                        ms.Seek(0, SeekOrigin.Begin);
                        byte[] result = new byte[length];
                        ms.Read(result, 0, length);
                        return result;
                    }
                }
            }
            return null;
        }

        public static void DecompressStream(Stream compressed, Stream uncompressed, int length)
        {
            _provider.Decompress(compressed, uncompressed, length);
        }

        public static void CompressStream(Stream uncompressed, Stream compressed)
        {
            _provider.Compress(uncompressed, compressed);
        }

        /// <summary>
        /// Does nothing when no handler is set, leaving abort unchanged.
        /// </summary>
        private void OnProgress(int current, string name, int total, ref bool abort)
        {
            if (_progressHandler != null)
            {
                _progressHandler(this, current, name, total, ref abort);
            }
        }

        /// <summary>
        /// Sums each live entry's DataLength and central-record size plus the end record, which
        /// Write(out byte[]) uses to size its output array up front.
        /// </summary>
        public int GetTotalLength()
        {
            int length = 0;
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (!ch.Deleted)
                {
                    length += (int)ch.DataLength;
                    length += ch.ToArray().Length;
                }
            }
            length += _zipDirHeader.ToArray().Length;
            return length;
        }

        /// <summary>
        /// Writes the archive in three parts: every live entry's local record in list order, then
        /// the central records, then the end record. ResetPositions runs between the first and
        /// second parts so the offsets and totals stored in the records describe the layout just
        /// written. Returns false on a missing entry or any exception, in which case the stream may
        /// already hold part of the output.
        /// </summary>
        private bool Write([NotNull]Stream writeStream)
        {
            try
            {
                foreach (ZipCentralHeader ch in _centralHeaders)
                {
                    if (!ch.Deleted)
                    {
                        byte[] bytes = ReadRawFile(ch);
                        if (bytes == null)
                        {
                            return false;
                        }
                        writeStream.Write(bytes, 0, bytes.Length);
                    }
                }
                ResetPositions();
                foreach (ZipCentralHeader ch in _centralHeaders)
                {
                    if (!ch.Deleted)
                    {
                        byte[] bytes = ch.ToArray() ?? new byte[0];
                        writeStream.Write(bytes, 0, bytes.Length);
                    }
                }
                byte[] zipDirArray = _zipDirHeader.ToArray() ?? new byte[0];
                writeStream.Write(zipDirArray, 0, zipDirArray.Length);
                writeStream.Flush();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same layout as the stream overload, but copied into one array sized by GetTotalLength.
        /// The running idx must end exactly at the end of the array for the last Array.Copy to fit.
        /// </summary>
        private bool Write(out byte[] fullData)
        {
            fullData = new byte[GetTotalLength()];
            int idx = 0;
            try
            {
                foreach (ZipCentralHeader ch in _centralHeaders)
                {
                    if (!ch.Deleted)
                    {
                        byte[] bytes = ReadRawFile(ch);
                        if (bytes == null)
                        {
                            return false;
                        }
                        Array.Copy(bytes, 0, fullData, idx, bytes.Length);
                        idx += bytes.Length;
                    }
                }
                ResetPositions();
                foreach (ZipCentralHeader ch in _centralHeaders)
                {
                    if (!ch.Deleted)
                    {
                        byte[] bytes = ch.ToArray() ?? new byte[0];
                        Array.Copy(bytes, 0, fullData, idx, bytes.Length);
                        idx += bytes.Length;
                    }
                }
                byte[] zipDirArray = _zipDirHeader.ToArray() ?? new byte[0];
                Array.Copy(zipDirArray, 0, fullData, idx, zipDirArray.Length);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when no untouched entry follows the first added or deleted one, so everything
        /// before that point can stay in the file as is. For example, [kept, kept, deleted, added]
        /// gives true, while [kept, deleted, kept] gives false.
        /// </summary>
        private bool CanTruncate()
        {
            bool result = true;
            bool foundFirst = false;
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (foundFirst)
                {
                    if (ch.Added || ch.Deleted)
                    {
                        continue;
                    }
                    result = false;
                    break;
                }
                if (ch.Added || ch.Deleted)
                {
                    foundFirst = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Rewrites the loaded file in place, keeping the untouched leading entries. The caller
        /// must have confirmed CanTruncate, because any untouched entry after the cut point is
        /// lost.
        /// </summary>
        private bool WriteTruncate()
        {
            try
            {
                using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite))
                {
                    bool firstTouch = false;

                    // Reset positions now for the header writes
                    ResetPositions();

                    foreach (ZipCentralHeader ch in _centralHeaders)
                    {
                        if (!firstTouch && (ch.Deleted || ch.Added))
                        {
                            if (ch.Deleted)
                            {
                                // A deleted entry's data began at OldOffset, so cutting there
                                // keeps exactly the untouched entries before it. An added entry
                                // has no old data, and its new Offset equals the total size of the
                                // entries before it.
                                fs.SetLength(ch.OldOffset);
                            } else
                            {
                                fs.SetLength(ch.Offset);
                            }
                            fs.Seek(0, SeekOrigin.End);
                            firstTouch = true;
                        }
                        if (ch.Added)
                        {
                            byte[] bytes = ch.GetCompressedData() ?? new byte[0];
                            byte[] localHeader = ch.GetLocalHeader() ?? new byte[0];
                            fs.Write(localHeader, 0, localHeader.Length);
                            fs.Write(bytes, 0, bytes.Length);
                        }
                    }
                    if (!firstTouch)
                    {
                        // With no changes at all, the file is cut just after the last entry's
                        // data, dropping the old central directory so it can be rewritten below.
                        fs.SetLength(_centralHeaders.Sum(h => (long)h.DataLength));
                        fs.Seek(0, SeekOrigin.End);
                    }
                    // Offsets are computed again after the data is written, because fetching data
                    // for lazily built entries in the loop above sets their lengths, CRC and
                    // compression flag.
                    ResetPositions();
                    foreach (ZipCentralHeader ch in _centralHeaders)
                    {
                        if (!ch.Deleted)
                        {
                            byte[] bytes = ch.ToArray() ?? new byte[0];
                            fs.Write(bytes, 0, bytes.Length);
                        }
                    }
                    byte[] zipDirArray = _zipDirHeader.ToArray() ?? new byte[0];
                    fs.Write(zipDirArray, 0, zipDirArray.Length);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps each filtered file entry to its destination FileInfo under path; directory entries
        /// are left out.
        /// </summary>
        private void GetAllFiles([NotNull]string path, [NotNull]out Dictionary<FileInfo, ZipCentralHeader> files)
        {
            Dictionary<string, ZipCentralHeader> items, dirs;
            GetAllItems(_mustStartWith, _mustContain, _mayNotContain, out items, out dirs);

            files = new Dictionary<FileInfo, ZipCentralHeader>();

            foreach (KeyValuePair<string, ZipCentralHeader> item in items)
            {
                files.Add(new FileInfo(Path.Combine(path, item.Key)), item.Value);
            }
        }

        /// <summary>
        /// Public view of the filtered items, giving only the names as keys. Null keys are skipped.
        /// </summary>
        public void GetAllItems([NotNull] out SysDictionary<string> files, [NotNull] out SysDictionary<string> directories)
        {
            Dictionary<string, ZipCentralHeader> filesHeaders, dirsHeaders;
            GetAllItems(_mustStartWith, _mustContain, _mayNotContain, out filesHeaders, out dirsHeaders);

            files = new SysDictionary<string>();
            
            foreach (string item in filesHeaders.Keys)
            {
                if(item != null)
                    files.Add(item);
            }

            directories = new SysDictionary<string>();

            foreach (string item in dirsHeaders.Keys)
            {
                if (item != null)
                    directories.Add(item);
            }
        }

        /// <summary>
        /// Splits live entries into files and directories after three filters. The prefix must
        /// match CompareName, and the key then drops that many characters from the raw name, so
        /// with prefix "docs\" the name "docs\a.txt" becomes the key "a.txt". An entry needs at
        /// least one mustContain token and no mayNotContain token; tokens are matched against
        /// CompareName exactly as given, and a null token matches every name.
        /// </summary>
        private void GetAllItems([CanBeNull]string mustStartWith, [CanBeNull]IEnumerable<string> mustContain, [CanBeNull]IEnumerable<string> mayNotContain, [NotNull]out Dictionary<string, ZipCentralHeader> files, [NotNull]out Dictionary<string, ZipCentralHeader> directories)
        {
            files = new Dictionary<string, ZipCentralHeader>();
            directories = new Dictionary<string, ZipCentralHeader>();

            string modifiedMustStartWith = null;
            if (!string.IsNullOrEmpty(mustStartWith))
            {
                modifiedMustStartWith = ZipCentralHeader.GetCompareName(mustStartWith);
            }

            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (!ch.Deleted)
                {
                    string chName = ch.Name ?? string.Empty;
                    string key = chName;
                    bool shouldInclude = true;

                    if (modifiedMustStartWith != null)
                    {
                        shouldInclude = false;
                        if (ch.CompareName.StartsWith(modifiedMustStartWith))
                        {
                            key = key.Substring(mustStartWith.Length);
                            shouldInclude = true;
                        }
                    }
                    if (shouldInclude && mustContain != null)
                    {
                        shouldInclude = false;
                        foreach (string contains in mustContain)
                        {
                            if (contains == null || ch.CompareName.IndexOf(contains) >= 0)
                            {
                                shouldInclude = true;
                                break;
                            }
                        }
                    }
                    if (shouldInclude && mayNotContain != null)
                    {
                        foreach (string contains in mayNotContain)
                        {
                            if (contains == null || ch.CompareName.IndexOf(contains) >= 0)
                            {
                                shouldInclude = false;
                                break;
                            }
                        }
                    }
                    if (shouldInclude)
                    {
                        // An entry counts as a directory only when both lengths are zero and its
                        // name ends with the platform separator. The Add calls throw if two
                        // entries produce the same key.
                        if (ch.CompressedLength == 0 && ch.UncompressedLength == 0 && chName.Length > 0 && chName[chName.Length - 1] == Path.DirectorySeparatorChar)
                        {
                            directories.Add(key, ch);
                        } else {
                            files.Add(key, ch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Extracts the filtered items under path, reporting progress once per item and once at the
        /// end. Directories are created first so file folders already exist. Any exception becomes
        /// the reason text, and the shared read stream is disposed in the finally block.
        /// </summary>
        private bool WriteUncompressed([NotNull]string path, [CanBeNull]ICollection<FileInfo>  unzippedFiles, [CanBeNull]out string reason)
        {
            Stream readStream = null;
            try
            {
                Dictionary<string, ZipCentralHeader> files, dirs;
                GetAllItems(_mustStartWith, _mustContain, _mayNotContain, out files, out dirs);

                bool abort = false;
                int current = 0;
                // Total covers directories and files together, so current runs from 0 to total - 1
                // before the final call with current equal to total.
                int total = dirs.Count + files.Count;

                // Lower-cased paths of directories already made, used to skip a Directory.Exists
                // call for files inside them.
                SysDictionary<string> dirsCreated = new SysDictionary<string>();

                foreach (KeyValuePair<string, ZipCentralHeader> dir in dirs)
                {
                    OnProgress(current++, dir.Value.Name, total, ref abort);
                    if (abort)
                    {
                        reason = RS.USER_ABORTED_OPERATION;
                        return false;
                    }
                    DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(path, dir.Key));
                    // Rejects entries whose combined path resolves outside path, such as names
                    // that start with "..", and stops the whole extraction on the first one.
                    if (!IsWithinDirectory(dirInfo.FullName, path))
                    {
                        reason = RS.GZ_FILE_IS_NOT_IN_DIRECTORY(dir.Value.Name ?? dir.Key, path);
                        return false;
                    }
                    if (dirInfo.Name.Length > 0)
                    {
                        if (!Directory.Exists(dirInfo.FullName))
                        {
                            Directory.CreateDirectory(dirInfo.FullName);
                        }
                        dirsCreated.Add(dirInfo.FullName.ToLower());
                    }
                }

                foreach (KeyValuePair<string, ZipCentralHeader> file in files)
                {
                    OnProgress(current++, file.Value.Name, total, ref abort);
                    if (abort)
                    {
                        reason = RS.USER_ABORTED_OPERATION;
                        return false;
                    }
                    FileInfo fileInfo = new FileInfo(Path.Combine(path, file.Key));
                    if (!IsWithinDirectory(fileInfo.FullName, path))
                    {
                        reason = RS.GZ_FILE_IS_NOT_IN_DIRECTORY(file.Value.Name ?? file.Key, path);
                        return false;
                    }
                    // Creates a missing parent folder for files whose directory had no entry of
                    // its own in the archive.
                    if (!dirsCreated.Contains(fileInfo.Directory.FullName.ToLower()) && !Directory.Exists(fileInfo.Directory.FullName))
                    {
                        Directory.CreateDirectory(fileInfo.Directory.FullName);
                    }
                    if (fileInfo.Name.Length > 0)
                    {
                        var header = file.Value;
                        var filename = fileInfo.FullName;
                        if (header.Added)
                        {
                            // Added entries are written from their in-memory data, decompressed
                            // first when the header says it was compressed.
                            byte[] compressedBytes = header.GetCompressedData();
                            byte[] uncompressedBytes = header.IsCompressed ? DecompressByteArray(compressedBytes, (int)header.UncompressedLength) : compressedBytes;
                            Sys.SysFile.WriteAllBytes(filename, uncompressedBytes ?? new byte[0]);
                        }
                        else
                        {
                            // One source stream is opened on first need and reused for all loaded
                            // entries.
                            if (readStream == null && !GetReadStream(out readStream))
                            {
                                reason = RS.GZ_COULD_NOT_READ_ZIP_STREAM;
                                return false;
                            }
                            // Entry data starts after the local header and its extra field, whose
                            // length InitLocalExtras read from the source during Load.
                            readStream.Seek((long)header.OldOffset + header.GetLocalHeader().Length + header.LocalExtraLength, SeekOrigin.Begin);
                            if (!header.IsCompressed)
                            {
                                var uncompressedBytes = new byte[(int) header.CompressedLength];
                                // For stored entries the compressed and written lengths are the
                                // same, so CompressedLength bytes are copied.
                                readStream.Read(uncompressedBytes, 0, (int) header.CompressedLength);
                                Sys.SysFile.WriteAllBytes(filename, uncompressedBytes);
                            }
                            else
                            {
                                using (FileStream fs = new FileStream(filename, FileMode.Create))
                                {
                                    DecompressStream(readStream, fs, (int) header.UncompressedLength);
                                }
                            }
                        }
                        // Gives extracted files the timestamp recorded in the archive rather than
                        // the extraction time.
                        Sys.SysFile.SetLastWriteTime(filename, header.LastModified);
                        if (unzippedFiles != null)
                        {
                            unzippedFiles.Add(fileInfo);
                        }
                    }
                }

                OnProgress(total, string.Empty, total, ref abort);
                if (abort)
                {
                    reason = RS.USER_ABORTED_OPERATION;
                    return false;
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }
            finally
            {
                if (readStream != null)
                    readStream.Dispose();
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Resolves both paths, trims trailing separators and compares them ordinally
        /// (case-sensitive). A target counts only if it equals the root or starts with the root
        /// plus a separator, so "C:\outside\a" is not inside "C:\out". An empty base means the
        /// current directory.
        /// </summary>
        private static bool IsWithinDirectory([NotNull]string fullName, [NotNull]string basePath)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath).TrimEnd(Path.DirectorySeparatorChar);
            string target = Path.GetFullPath(fullName).TrimEnd(Path.DirectorySeparatorChar);
            return target == root || target.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal);
        }

        [MethodCertified(Review = MethodReview.ContainsLegacyCode)]
        public static bool IsTimeAfter([NotNull] string name, [NotNull] XWDateTime startTime)
        {
            string modName = name;
            // Only text before the first dot is parsed; a name starting with a dot is parsed whole
            // and so fails the number check.
            if (modName.IndexOf('.') > 0)
            {
                modName = modName.Substring(0, modName.IndexOf('.'));
            }
            uint val;
            if (uint.TryParse(modName, out val)) // Allow creation without correct name
            {
                uint startTimeStamp = startTime.GetNumSeconds();
                // For example, "123456789" becomes 1234567890 before the comparison.
                if (val < 1000000000)
                {
                    // Version 1 or 2 of .doc files which only went down to tenths of a second - manipulate val to get highest resolution
                    val *= 10;
                } 
                // This case must be handled first: with startTimeStamp 0 the unsigned expression
                // below wraps to 4294967295, and no value could pass.
                if (val != 0 && startTimeStamp == 0) // Happens if date is 01/01/1980 12:00:00 AM
                {
                    return true;
                }
                // For example, with a start of 1234567891 the value 1234567890 still passes
                // because the start minus one is 1234567890.
                if (val >= startTimeStamp - 1) // Allow off by 1 second error skew
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies every live entry into newZip as raw compressed bytes through AddRaw, without
        /// recompressing; CRC, lengths and timestamp are carried over.
        /// </summary>
        public void CopyTo([NotNull]XactZip newZip)
        {
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (!ch.Deleted)
                {
                    using (Stream readStream = ReadRawData(ch))
                    {
                        if (readStream != null)
                        {
                            newZip.AddRaw(readStream, ch, ch.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies entries whose numeric names are at or after startTime. Entries with a null name,
        /// and all entries when startTime is null, are copied regardless.
        /// </summary>
        public void CopyTo([NotNull]XactZip newZip, XWDateTime startTime)
        {
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (!ch.Deleted)
                {
                    if (ch.Name == null || startTime == null || IsTimeAfter(ch.Name, startTime))
                    {
                        using (Stream readStream = ReadRawData(ch))
                        {
                            if (readStream != null)
                            {
                                newZip.AddRaw(readStream, ch, ch.Name);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// With exclude true, entries whose names are in files are skipped; with exclude false,
        /// only those are copied. A null list copies everything, and names are matched exactly with
        /// List.Contains.
        /// </summary>
        public void CopyTo([NotNull]XactZip newZip, List<string> files, bool exclude)
        {
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (!ch.Deleted)
                {
                    if (files == null || !files.Contains(ch.Name) == exclude)
                    {
                        using (Stream readStream = ReadRawData(ch))
                        {
                            if (readStream != null)
                            {
                                newZip.AddRaw(readStream, ch, ch.Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies one entry under a new name. Returns true whenever the source entry exists, even
        /// if its data stream could not be opened.
        /// </summary>
        public bool CopyTo([NotNull]XactZip newZip, string origName, string newName)
        {
            ZipCentralHeader ch = GetHeaderByName(origName);
            if (ch != null)
            {
                using (Stream readStream = ReadRawData(ch))
                {
                    if (readStream != null)
                    {
                        newZip.AddRaw(readStream, ch, newName);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves to filename and returns false on any failure. When the target is the loaded file,
        /// it is either truncated in place (if CanTruncate) or written to a temp file in the same
        /// folder, after which the original is deleted and the temp moved over it, so a failed
        /// write leaves the original untouched. After an in-place save, or when reset is true,
        /// headers are reset and filename becomes the new source so OldOffset values match the new
        /// file.
        /// </summary>
        public bool SaveToFile([NotNull]string filename, bool reset)
        {
            if (_zipDirHeader == null)
            {
                _zipDirHeader = new ZipDirHeader();
            }
            try
            {
                bool handleReplaceFile = false;
                bool truncate = false;
                string destFilename = Path.GetFullPath(filename);
                string origFilename = null;
                if (! string.IsNullOrEmpty(Filename))
                {
                    string dir = Path.GetDirectoryName(Filename) ?? string.Empty;
                    origFilename = Path.GetFullPath(Filename);
                    // The paths are compared after GetFullPath and without case, so different
                    // spellings of the same path still count as the same file.
                    if (string.Compare(destFilename, origFilename, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        truncate = CanTruncate();
                        if (!truncate)
                        {
                            handleReplaceFile = true;
                            destFilename = Core.Sys.SysFile.GetTempFilename(dir, "zip", ".zip", false);
                        }
                    }
                }
                
                bool success;
                if (truncate)
                {
                    success = WriteTruncate();
                } else
                {
                    using (FileStream fs = new FileStream(destFilename, FileMode.Create, FileAccess.Write))
                    {
                        success = Write(fs);
                    }
                }
                if (handleReplaceFile && success)
                {
                    File.Delete(origFilename);
                    if (destFilename != null)
                    {
                        File.Move(destFilename, origFilename);
                    }
                }
                if ((truncate || handleReplaceFile || reset) && success)
                {
                    ResetHeaders();
                    ResetReadStream(filename);
                }
                return success;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the whole archive in memory. With reset, the saved bytes become the new source
        /// and all entries turn into ordinary loaded entries.
        /// </summary>
        public bool SaveToByteArray(bool reset, out byte[] data)
        {
            if (_zipDirHeader == null)
            {
                _zipDirHeader = new ZipDirHeader();
            }
            data = null;

            try
            {
                if (!Write(out data))
                {
                    return false;
                }
                if (reset)
                {
                    ResetHeaders();
                    ResetReadStream(data);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public bool Unzip([NotNull]string path, [CanBeNull]out string reason)
        {
            return Unzip(path, null, out reason);
        }

        /// <summary>
        /// Creates the destination first, then extracts; unlike UnzipAll it does not check
        /// IsLoaded.
        /// </summary>
        public bool Unzip([NotNull]string path, [CanBeNull]ICollection<FileInfo> files, [CanBeNull] out string reason)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }
            return WriteUncompressed(path, files, out reason);
        }

        /// <summary>
        /// Drops the current entries, end record and in-memory bytes, optionally deleting the
        /// source file, and clears Filename so IsLoaded becomes false.
        /// </summary>
        public void Close(bool deleteFile)
        {
            _centralHeaders.Clear();
            _zipDirHeader = null;
            _zipData = null;
            if (deleteFile && !string.IsNullOrEmpty(Filename) && File.Exists(Filename))
            {
                File.Delete(Filename);
            }
            Filename = null;
        }

        private static bool FileExists([NotNull]string filename, [CanBeNull]out string reason)
        {
            if (!File.Exists(filename))
            {
                reason = RS.GZ_FILE_DOESNT_EXIST(filename);
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Returns path relative to basePath, compared with the current culture and ignoring case,
        /// or null when path does not start with basePath. For example, "C:\src\a\b.txt" with base
        /// "C:\src\" gives "a\b.txt".
        /// </summary>
        public static string GetRelativePath([NotNull]string path, [NotNull]string basePath)
        {
            string path2 = path.TrimEnd(Path.DirectorySeparatorChar);
            string basePath2 = basePath.TrimEnd(Path.DirectorySeparatorChar);

            if (path2.StartsWith(basePath2, StringComparison.CurrentCultureIgnoreCase))
            {
                return path2.Substring(basePath2.Length).TrimStart(Path.DirectorySeparatorChar);
            }
            return null;
        }

        /// <summary>
        /// Adds a disk file under its path relative to basePath, using the file's own last write
        /// time. Checks that the file exists and that its name is accepted by IsValidZipFileName,
        /// and turns any exception into the reason text.
        /// </summary>
        private bool AddFile([NotNull]string filename, [NotNull]string basePath, [CanBeNull]out string reason)
        {
            try
            {
                if (!FileExists(filename, out reason))
                {
                    return false;
                }
                string zipReason;
                if (!Core.Sys.SysFile.IsValidZipFileName(filename, out zipReason))
                {
                    reason = RS.INVALID_ZIP_FILE_NAME(filename, zipReason ?? "<null>");
                    return false;
                }
                byte[] bytes = Core.Sys.SysFile.ReadAllBytes(filename) ?? new byte[0];
                DateTime lastModified = File.GetLastWriteTime(filename);
                string relativePath = GetRelativePath(filename, basePath);
                if (relativePath == null)
                {
                    reason = string.Format(RS.GZ_FILE_IS_NOT_IN_DIRECTORY(filename,basePath));
                    return false;
                }
                AddFile(relativePath, bytes, lastModified);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }
            reason = null;
            return true;
        }

        /// <summary>
        /// Uses the file's own folder as the base, so the entry name is just the file name. Any
        /// casing of XACTDOC.XML is stored as the upper-case name.
        /// </summary>
        public bool AddFile(string filename, [CanBeNull]out string reason)
        {
            string path = Path.GetDirectoryName(filename) ?? string.Empty;
            string name = Path.GetFileName(filename) ?? string.Empty;
            if (string.Compare(name, "XACTDOC.XML", StringComparison.OrdinalIgnoreCase) == 0)
            {
                name = "XACTDOC.XML";
            }
            filename = Path.Combine(path, name);
            return AddFile(filename, path, out reason);
        }

        /// <summary>
        /// Builds an added header with length and CRC taken from the uncompressed data. Names
        /// ending in .JPG or .ZIP are stored without a compression attempt; other data is
        /// compressed only when that makes it smaller.
        /// </summary>
        private ZipCentralHeader AddFileReturnHeader([NotNull] string name, [NotNull] byte[] uncompressedData)
        {
            if (_zipDirHeader == null)
            {
                _zipDirHeader = new ZipDirHeader();
            }
            ZipCentralHeader ch = new ZipCentralHeader(name) { Added = true, UncompressedLength = (uint)uncompressedData.Length, CRC = CRCZip.GetCRC(uncompressedData), };
            if (name.EndsWith(".JPG", StringComparison.CurrentCultureIgnoreCase) || name.EndsWith(".ZIP", StringComparison.CurrentCultureIgnoreCase))
            {
                ch.CompressedData = uncompressedData;
            } else
            {
                Tuple<byte[], bool> tuple = AttemptToCompressData(uncompressedData);
                ch.CompressedData = tuple.Item1;
                ch.IsCompressed = tuple.Item2;
            }
            return ch;
        }

        /// <summary>
        /// Deferred form: nothing is read until the header's GetCompressedDataMethod runs, and only
        /// then are UncompressedLength, CRC and, for compressible names, IsCompressed filled in.
        /// </summary>
        private ZipCentralHeader AddFileReturnHeader([NotNull] string name, [NotNull] Func<byte[]> getUncompressedData)
        {
            if (_zipDirHeader == null)
            {
                _zipDirHeader = new ZipDirHeader();
            }
            ZipCentralHeader ch = new ZipCentralHeader(name) { Added = true };
            if (name.EndsWith(".JPG", StringComparison.CurrentCultureIgnoreCase) || name.EndsWith(".ZIP", StringComparison.CurrentCultureIgnoreCase))
            {
                ch.GetCompressedDataMethod = header =>
                    {
                        byte[] uncompressedData = getUncompressedData();
                        header.UncompressedLength = (uint)uncompressedData.Length;
                        header.CRC = CRCZip.GetCRC(uncompressedData);
                        return uncompressedData;
                    };
            }
            else
            {
                ch.GetCompressedDataMethod = header =>
                    {
                        byte[] uncompressedData = getUncompressedData();
                        header.UncompressedLength = (uint)uncompressedData.Length;
                        header.CRC = CRCZip.GetCRC(uncompressedData);
                        Tuple<byte[], bool> tuple = AttemptToCompressData(getUncompressedData());
                        header.IsCompressed = tuple.Item2;
                        return tuple.Item1;
                    };
            }
            return ch;
        }

        /// <summary>
        /// Returns the data to store and whether it is compressed. Output that is not smaller is
        /// discarded; for example, 10 input bytes that compress to 18 are stored raw with false.
        /// </summary>
        private Tuple<byte[], bool> AttemptToCompressData(byte[] uncompressedData)
        {
            byte[] compressedData;
            using (MemoryStream uncompressedStream = new MemoryStream(uncompressedData))
            {
                using (MemoryStream compressedStream = new MemoryStream())
                {
                    CompressStream(uncompressedStream, compressedStream);
                    compressedData = new byte[compressedStream.Length];
                    compressedStream.Seek(0, SeekOrigin.Begin);
                    compressedStream.Read(compressedData, 0, (int)compressedStream.Length);
                }
            }
            if (compressedData.Length >= uncompressedData.Length)
                return new Tuple<byte[], bool>(uncompressedData, false);

            return new Tuple<byte[], bool>(compressedData, true);
        }

        /// <summary>
        /// Looks up the loaded snapshot by name so that re-adding unchanged content keeps the
        /// original timestamp.
        /// </summary>
        public void AddFile([NotNull]string name, [NotNull]byte[] uncompressedData)
        {
            ZipCentralHeader originalHeader = GetHeaderByName(_originalCentralHeaders, name);
            AddFile(name, uncompressedData, originalHeader, false);
        }

        public void AddFile([NotNull]string name, [NotNull]Func<byte[]> getUncompressedData)
        {
            ZipCentralHeader originalHeader = GetHeaderByName(_originalCentralHeaders, name);
            AddFile(name, getUncompressedData, originalHeader, false);
        }

        private void AddFile([NotNull]string name, [NotNull]byte[] uncompressedData, ZipCentralHeader originalHeader)
        {
            AddFile(name, uncompressedData, originalHeader, false);
        }

        /// <summary>
        /// The original timestamp is kept when keepOriginalDateTime is set or when length and CRC
        /// both match the original; otherwise the current time is used. Re-adding identical bytes
        /// therefore leaves the entry's time unchanged.
        /// </summary>
        public void AddFile([NotNull]string name, [NotNull]byte[] uncompressedData, ZipCentralHeader originalHeader, bool keepOriginalDateTime)
        {
            ZipCentralHeader ch = AddFileReturnHeader(name, uncompressedData);
            bool useOriginal = false;
            if (originalHeader != null)
            {
                if (keepOriginalDateTime || ((originalHeader.UncompressedLength == ch.UncompressedLength) && (originalHeader.CRC == ch.CRC)))
                {
                    useOriginal = true;
                }
            }
            ch.LastModified = useOriginal ? originalHeader.LastModified : DateTime.Now;
            AddHeader(ch);
        }

        /// <summary>
        /// The data is not produced yet, so no length or CRC comparison is possible; the original
        /// time is used only when keepOriginalDateTime is set and an original exists.
        /// </summary>
        internal void AddFile([NotNull] string name, [NotNull] Func<byte[]> getUncompressedData, ZipCentralHeader originalHeader, bool keepOriginalDateTime)
        {
            ZipCentralHeader ch = AddFileReturnHeader(name, getUncompressedData);
            bool useOriginal = false;
            if (originalHeader != null)
            {
                useOriginal = keepOriginalDateTime;
            }
            ch.LastModified = useOriginal ? originalHeader.LastModified : DateTime.Now;
            AddHeader(ch);
        }

        public void AddFile([NotNull]string name, [NotNull]byte[] uncompressedData, DateTime lastModified)
        {
            ZipCentralHeader ch = AddFileReturnHeader( name, uncompressedData);
            ch.LastModified = lastModified;
            AddHeader(ch);
        }

        /// <summary>
        /// Recursively adds files, subfolders first, with names relative to basePath, and stops at
        /// the first failure. Folders with no files produce no entries.
        /// </summary>
        public bool AddDirectory([NotNull]string path, [NotNull]string basePath, [CanBeNull]out string reason)
        {
            foreach (string subdir in Directory.GetDirectories(path))
            {
                if (subdir != null && !AddDirectory(subdir, basePath, out reason))
                {
                    return false;
                }
            }
            foreach (string subfile in Directory.GetFiles(path))
            {
                if (subfile != null && !AddFile(subfile, basePath, out reason))
                {
                    return false;
                }
            }
            reason = null;
            return true;
        }


        /// <summary>
        /// Reads CompressedLength bytes from a stream positioned at an entry's data (as ReadRawData
        /// returns it) and adds them under newName with the old header's metadata and compression
        /// flag.
        /// </summary>
        private void AddRaw([NotNull] Stream stream,  [NotNull]ZipCentralHeader oldCH, string newName)
        {
            if (_zipDirHeader == null)
            {
                _zipDirHeader = new ZipDirHeader();
            }
            byte[] compressedData = new byte[oldCH.CompressedLength];
            stream.Read(compressedData, 0, (int)oldCH.CompressedLength);
            ZipCentralHeader ch = new ZipCentralHeader(newName) { Added = true, LastModified = oldCH.LastModified, UncompressedLength = oldCH.UncompressedLength, CRC = oldCH.CRC, CompressedData = compressedData, IsCompressed = oldCH.IsCompressed};
            AddHeader(ch);
        }

        /// <summary>
        /// Added entries are dropped outright; loaded ones are only flagged Deleted, so they are
        /// skipped on write and mark where truncation may cut.
        /// </summary>
        public bool RemoveFile(string name)
        {
            ZipCentralHeader ch = GetHeaderByName(name);
            if (ch != null)
            {
                RemoveHeader(ch);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses the bytes from begin up to end as one central record and stores it plus a
        /// separate copy for the snapshot list.
        /// </summary>
        private void AddCH([NotNull]byte[] array, int begin, int end)
        {
            int count = end - begin;
            byte[] tempArray = new byte[count];
            Array.Copy(array, begin, tempArray, 0, count);
            ZipCentralHeader ch = new ZipCentralHeader(tempArray);
            _centralHeaders.Add(ch);
            _originalCentralHeaders.Add(new ZipCentralHeader(ch));
        }

        /// <summary>
        /// Splits the central directory at each central-record signature. Scanning starts 46 bytes
        /// in, the fixed size of a central record, and after each split it jumps ahead by 46 again.
        /// The final record runs to the end of the array.
        /// </summary>
        private void InitCH([NotNull]byte[] chdArray)
        {
            int lastTouched = 0, chdLen = 46;
            while (chdLen + 3 < chdArray.Length)
            {
                if (chdArray[chdLen] == 0x50 && chdArray[chdLen + 1] == 0x4B && chdArray[chdLen + 2] == 0x1 && chdArray[chdLen + 3] == 0x2)
                {
                    AddCH(chdArray, lastTouched, chdLen);
                    lastTouched = chdLen;
                    chdLen = lastTouched + 46;
                }
                else
                {
                    chdLen++;
                }
            }
            AddCH(chdArray, lastTouched, chdArray.Length);
        }

        /// <summary>
        /// Reads the extra-field length at byte 28 of each entry's local header. That value can
        /// differ from the central record's, and WriteUncompressed needs it to find the data.
        /// </summary>
        private void InitLocalExtras()
        {
            Stream readStream;
            if (GetReadStream(out readStream))
            {
                try
                {
                    foreach (ZipCentralHeader header in _centralHeaders)
                    {
                        byte[] headerBytes = new byte[30];
                        readStream.Seek(header.OldOffset, SeekOrigin.Begin);
                        readStream.Read(headerBytes, 0, 30);

                        header.LocalExtraLength = Sys.SysConvert.ArrayTo2ByteUInt(headerBytes, 28);
                    }
                }
                finally
                {
                    readStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Called after a save: drops deleted entries, turns added entries into loaded ones and
        /// frees their in-memory data. OldOffset takes the Offset that ResetPositions assigned
        /// during the write, so it points into the newly written source.
        /// </summary>
        private void ResetHeaders()
        {
            List<ZipCentralHeader> removals = new List<ZipCentralHeader>();
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (ch.Deleted)
                {
                    removals.Add(ch);
                }
                else
                {
                    if (ch.Added)
                    {
                        ch.Added = false;
                        ch.CompressedData = null;
                    }
                    ch.OldOffset = ch.Offset;
                }
            }
            foreach (ZipCentralHeader ch in removals)
            {
                _centralHeaders.Remove(ch);
            }
        }

        /// <summary>
        /// Replaces any entry with the same CompareName: an earlier added one is removed, a loaded
        /// one is flagged Deleted in place, and the new header is appended at the end. Replacing a
        /// loaded entry that has untouched entries after it makes CanTruncate false.
        /// </summary>
        private void AddHeader([NotNull]ZipCentralHeader ch)
        {
            ZipCentralHeader added = null;
            foreach (ZipCentralHeader headerCH in _centralHeaders)
            {
                if (headerCH.CompareName == ch.CompareName)
                {
                    if (headerCH.Added)
                    {
                        added = headerCH;
                    }
                    else
                    {
                        headerCH.Deleted = true;
                    }
                }
            }
            if (added != null)
            {
                _centralHeaders.Remove(added);
            }
            _centralHeaders.Add(ch);
        }

        /// <summary>
        /// Recomputes positions at once, which needs _zipDirHeader to be set.
        /// </summary>
        private void RemoveHeader([NotNull]ZipCentralHeader ch)
        {
            if (ch.Added)
            {
                _centralHeaders.Remove(ch);
            }
            else
            {
                ch.Deleted = true;
            }
            ResetPositions();
        }

        /// <summary>
        /// Assigns offsets in list order from 0 over live entries and stores the central-directory
        /// size, data size and live count in the end record. For DataLength values 100 and 50, the
        /// offsets are 0 and 100, the data size is 150 and the count is 2.
        /// </summary>
        private void ResetPositions()
        {
            uint dirLen = 0, dataLen = 0;
            uint dataOffset = 0;
            uint localExtraLen = 0;
            foreach (ZipCentralHeader ch in _centralHeaders)
            {
                if (!ch.Deleted)
                {
                    dirLen += (uint)ch.ToArray().Length;
                    dataLen += ch.DataLength;
                    ch.Offset = dataOffset;
                    dataOffset += ch.DataLength;
                    localExtraLen += 1;
                }
            }
            _zipDirHeader.CHLength = dirLen;
            _zipDirHeader.DataLength = dataLen;
            _zipDirHeader.Count = localExtraLen;
        }

        /// <summary>
        /// Extracts the document's internal file from an archive held in bytes, or returns null.
        /// The first time, it stores the original header on doc so that CompressZip can later keep
        /// that entry's timestamp.
        /// </summary>
        public static byte[] DecompressZip(byte[] bytes, IDbDoc doc)
        {
            if (bytes == null || doc == null || doc.InternalFilename == null)
            {
                return null;
            }
            var docFileName = doc.InternalFilename;
            XactZip z = new XactZip();
            string reason;
            if (!z.Load(bytes, out reason) || !z.ContainsFile(docFileName))
                return null;

            bytes = z.ReadFile(docFileName);
            if (doc.OriginalZipHeader == null)
                doc.OriginalZipHeader = z.GetOriginalHeaderByName(docFileName);
            return bytes;
        }

        /// <summary>
        /// Builds a one-entry archive for the document, passing its original header so unchanged
        /// content keeps the old timestamp. If doc has no original header yet, the new header is
        /// stored there.
        /// </summary>
        public static byte[] CompressZip(byte[] bytes, IDbDoc doc)
        {
            if (bytes == null || doc == null || doc.InternalFilename == null)
            {
                return null;
            }
            var docFileName = doc.InternalFilename;
            XactZip z = new XactZip();
            z.AddFile(docFileName, bytes, doc.OriginalZipHeader);
            z.SaveToByteArray(false, out bytes);

            if (doc.OriginalZipHeader == null)
                doc.OriginalZipHeader = z.GetHeaderByName(docFileName);
            return bytes;
        }

        /// <summary>
        /// Zips a whole folder with names relative to that folder; reset makes the produced bytes
        /// this instance's source.
        /// </summary>
        public bool CreateZip([NotNull]string sourcePath, [NotNull]out byte[] bytes, [CanBeNull]out string reason)
        {
            bytes = null;
            if (!AddDirectory(sourcePath, sourcePath, out reason))
            {
                return false;
            }
            return SaveToByteArray(true, out bytes);
        }

        /// <summary>
        /// Extracts using the current source after checking that one is loaded.
        /// </summary>
        public bool UnzipAll([NotNull]string destPath, [CanBeNull]ICollection<FileInfo> files, [CanBeNull]out string reason)
        {
            if (!IsLoaded)
            {
                reason = RS.GZ_ZIP_NOT_LOADED_YET;
                return false;
            }
            return WriteUncompressed(destPath, files, out reason);
        }

        public bool UnzipAll(byte[] zipBytes, [NotNull]string destPath, [CanBeNull]out string reason)
        {
            return UnzipAll(zipBytes, destPath, null, out reason);
        }

        /// <summary>
        /// Loads zipBytes as the source first, so the instance stays pointed at them afterwards.
        /// </summary>
        public bool UnzipAll(byte[] zipBytes, [NotNull]string destPath, [CanBeNull]ICollection<FileInfo> files, [CanBeNull]out string reason)
        {
            if (!Load(zipBytes, out reason))
            {
                return false;
            }
            return UnzipAll(destPath, files, out reason);
        }

        /// <summary>
        /// Lists the files that extraction would create under destPath, without writing anything.
        /// </summary>
        public bool GetAllFiles([NotNull]string destPath, [NotNull]ICollection<FileInfo> files, [CanBeNull]out string reason)
        {
            if (!IsLoaded)
            {
                reason = RS.GZ_ZIP_NOT_LOADED_YET;
                return false;
            }

            Dictionary<FileInfo, ZipCentralHeader> zipFiles;
            GetAllFiles(destPath, out zipFiles);

            foreach (FileInfo file in zipFiles.Keys)
            {
                files.Add(file);
            }
            reason = null;
            return true;
        }

        public bool GetAllFiles(byte[] zipBytes, [NotNull]string destPath, [NotNull]ICollection<FileInfo> files, [CanBeNull]out string reason)
        {
            if (!Load(zipBytes, out reason))
            {
                return false;
            }
            return GetAllFiles(destPath, files, out reason);
        }

        /// <summary>
        /// Checks only that the data starts with the first three bytes of a local-header signature,
        /// so an archive with no entries, which starts with its end record, returns false.
        /// </summary>
        public static bool IsValidZip(byte[] bytes)
        {
            return ((bytes != null) && bytes.Length >= 3 && bytes[0] == (byte)'P' && bytes[1] == (byte)'K' && bytes[2] == (byte)'\x03') ? true : false;
        }

        /// <summary>
        /// Reads the first three bytes from the start of the stream. A null stream gives false
        /// without an error, while an exception sets error and the reason.
        /// </summary>
        public static bool IsValidZip(Stream stream, out bool error, [CanBeNull]out string reason)
        {
            error = false;
            reason = null;
            if (stream != null)
            {
                try
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    byte[] bytes = new byte[3];
                    stream.Read(bytes, 0, bytes.Length);
                    return IsValidZip(bytes);
                }
                catch (Exception ex)
                {
                    reason = ex.Message;
                    error = true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets error when the file cannot be opened, which keeps that case apart from a file that
        /// opens but is not a ZIP.
        /// </summary>
        public static bool IsValidZip(string filename, out bool error, [CanBeNull]out string reason)
        {
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    return IsValidZip(fs, out error, out reason);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                error = true;
            }
            return false;
        }
    }
}
