using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Core.Sys {
    /// <summary>
    /// Provide functionality for handling Jalterel's zip files.  Has the ability to create, add, read and verify zip
    /// files.
    /// </summary>
    public class XactZip {
        /// <summary>
        /// Create XactZip class
        /// </summary>
        public XactZip() {
        }

        /// <summary>
        /// Clear all the headers of this zip
        /// </summary>
        private void ClearHeaders() {
            _zipDirHeader = null;
            _centralHeaders.Clear();
            _originalCentralHeaders.Clear();
        }
        /// <summary>
        /// Load a zip from the specified filename on disk.  The previous file is unloaded if any.
        /// </summary>
        /// <param name="filename">The filename to load</param>
        /// <param name="reason">The reason if the load failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool Load(string filename, [CanBeNull] out string reason) {
            ResetReadStream(filename);
            return Load(out reason);
        }
        /// <summary>
        /// Load a zip from the specified byte array.
        /// </summary>
        /// <param name="data">The byte array to read</param>
        /// <param name="reason">The reason if the load failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool Load(byte[] data, [CanBeNull] out string reason) {
            ResetReadStream(data);
            return Load(out reason);
        }
        /// <summary>
        /// Load a zip from a file or byte array.
        /// </summary>
        /// <param name="reason">The reason if the load failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool Load([CanBeNull] out string reason) {
            reason = string.Empty;
            ClearHeaders();
            Stream readStream;
            if (!GetReadStream(out readStream)) {
                reason = SysRS.GZ_COULD_NOT_READ_ZIP_STREAM;
                return false;
            }
            try {
                // Find the ZipDirHeader
                readStream.Seek(-22, SeekOrigin.End);
                const int READ_COUNT = 4;
                byte[] searchBytes = new byte[READ_COUNT];
                long min = Math.Max(0, readStream.Length - 22 - 65535);
                while (readStream.Position > min) {
                    readStream.Read(searchBytes, 0, READ_COUNT);

                    // Search backward for the end of central directory signature 0x06054b50
                    if ((searchBytes[0] == 'P') && (searchBytes[1] == 'K') && (searchBytes[2] == 5) && (searchBytes[3] == 6)) {
                        readStream.Seek(-READ_COUNT, SeekOrigin.Current);
                        break;
                    }
                    readStream.Seek(-(READ_COUNT + 1), SeekOrigin.Current);
                }
                if (readStream.Position == min) {
                    reason = SysRS.GZ_COULD_NOT_FIND_CENTRAL_DIRECTORY;
                    return false;
                }

                // Read in the header
                int count = (int) (readStream.Length - readStream.Position);
                searchBytes = new byte[count];
                readStream.Read(searchBytes, 0, count);

                _zipDirHeader = new ZipDirHeader(searchBytes);

                // Find and verify the ZipCentralHeader
                long overheadBytes = count;
                count = (int) _zipDirHeader.CHLength;
                overheadBytes += count;
                readStream.Seek(-overheadBytes, SeekOrigin.End);
                searchBytes = new byte[count];
                readStream.Read(searchBytes, 0, count);

                InitCH(searchBytes);

                // Get the local header extras
                InitLocalExtras();
            } catch {
                reason = SysRS.GZ_ERROR_READING_ZIP_ARCHIVE;
                return false;
            } finally {
                readStream.Dispose();
            }
            return true;
        }
        /// <summary>
        /// Get a <see cref="Stream"/> for reading
        /// </summary>
        /// <param name="readStream">The <see cref="Stream"/> to return</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool GetReadStream(out Stream readStream) {
            readStream = null;
            try {
                if ((_zipData != null) && (_zipData.Length > 0)) {
                    readStream = new MemoryStream(_zipData);
                    return true;
                }
                if (!string.IsNullOrEmpty(Filename) && File.Exists(Filename)) {
                    readStream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                    return true;
                }
                return false;
            } catch {
                return false;
            }
        }
        /// <summary>
        /// Reset the read source to the given file
        /// </summary>
        /// <param name="filename">The filename to read from</param>
        private void ResetReadStream(string filename) {
            Filename = filename;
            _zipData = null;
        }
        /// <summary>
        /// Reset the read <see cref="Stream"/> from <see cref="MemoryStream"/>
        /// </summary>
        /// <param name="data">The data to wrap a <see cref="Stream"/> around</param>
        private void ResetReadStream(byte[] data) {
            Filename = null;
            _zipData = data;
        }
        /// <summary>
        /// Read the raw bytes for a file
        /// </summary>
        /// <param name="ch">The header to read</param>
        /// <returns>The header's raw bytes</returns>
        private byte[] ReadRawFile([NotNull]ZipCentralHeader ch) {
            if (ch.Added) {
                byte[] compArray = ch.GetCompressedData();
                if (compArray == null) compArray = new byte[0];

                byte[] lhArray = ch.GetLocalHeader();
                byte[] file = new byte[lhArray.Length + ch.CompressedLength];
                Array.Copy(lhArray, file, lhArray.Length);
                Array.Copy(compArray, 0, file, lhArray.Length, (int) ch.CompressedLength);
                return file;
            }

            Stream readStream;
            byte[] newFile;

            if (GetReadStream(out readStream)) {
                try {
                    readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                    byte[] lhd = new byte[30];

                    readStream.Read(lhd, 0, 30);

                    int readLength = (int) (30 + SysConvert.ArrayTo2ByteUInt(lhd, 26) + SysConvert.ArrayTo2ByteUInt(lhd, 28));
                    readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                    var readCount = (int) (readLength + ch.CompressedLength);

                    var readBytes = new byte[readCount];
                    readStream.Read(readBytes, 0, readCount);

                    newFile = readBytes;
                } finally {
                    readStream.Dispose();
                }
            } else {
                return null;
            }
            return newFile;
        }
        /// <summary>
        /// Read the compressed <see cref="Stream"/> for a file
        /// </summary>
        /// <param name="ch">The header to read</param>
        /// <returns>The header's raw bytes in a <see cref="Stream"/></returns>
        [CanBeNull]
        private Stream ReadRawData([NotNull]ZipCentralHeader ch) {
            if (ch.Added)
                return new MemoryStream(ch.GetCompressedData() ?? new byte[0]);

            Stream rawStream;
            if (GetReadStream(out rawStream)) {
                rawStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                byte[] lhd = new byte[30];

                rawStream.Read(lhd, 0, 30);

                var offset = (long) (SysConvert.ArrayTo2ByteUInt(lhd, 26) + SysConvert.ArrayTo2ByteUInt(lhd, 28));
                rawStream.Seek(offset, SeekOrigin.Current);
                return rawStream;
            }
            return null;
        }
        /// <summary>
        /// Get a file's header by its name
        /// </summary>
        /// <param name="name">The filename</param>
        /// <returns>The file's header; null if not found</returns>
        internal ZipCentralHeader GetHeaderByName(string name) {
            return GetHeaderByName(_centralHeaders, name);
        }
        /// <summary>
        /// Get a file's original header by its name
        /// </summary>
        /// <param name="name">The filename</param>
        /// <returns>The file's header; null if not found</returns>
        public ZipCentralHeader GetOriginalHeaderByName(string name) {
            return GetHeaderByName(_originalCentralHeaders, name);
        }
        /// <summary>
        /// Find the center header of the file requested
        /// </summary>
        /// <param name="headers">The headers to search</param>
        /// <param name="name">The name of the file</param>
        /// <returns>The central header if found ; null otherwise</returns>
        [CanBeNull]
        private static ZipCentralHeader GetHeaderByName([CanBeNull]IEnumerable<ZipCentralHeader> headers, string name) {
            if (headers != null) {
                string comp = ZipCentralHeader.GetCompareName(name);
                foreach (ZipCentralHeader ch in headers) {
                    if (!ch.Deleted) {
                        if (ch.CompareName == comp)
                            return ch;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Determine if this zip contains the file requested
        /// </summary>
        /// <param name="name">The filename to check for</param>
        /// <returns>True if the file was found; false otherwise</returns>
        public bool ContainsFile(string name) {
            return GetHeaderByName(name) != null;
        }
        /// <summary>
        /// Get a file's data by its name
        /// </summary>
        /// <param name="name">The filename to get</param>
        /// <returns>The file's data as a byte array; null if not found or an error occurred
        /// while reading</returns>
        public byte[] ReadFile(string name) {
            ZipCentralHeader ch = GetHeaderByName(name);
            if (ch != null) {
                using (Stream readStream = ReadRawData(ch)) {
                    if (readStream != null) {
                        if (ch.IsCompressed) {
                            var buffer = new byte[ch.UncompressedLength];
                            using (MemoryStream memStream = new MemoryStream()) {
                                DecompressStream(readStream, memStream, (int) ch.UncompressedLength);
                                memStream.Seek(0, SeekOrigin.Begin);
                                memStream.Read(buffer, 0, buffer.Length);
                            }
                            return buffer;
                        }

                        var rawRead = new byte[ch.UncompressedLength];
                        readStream.Read(rawRead, 0, rawRead.Length);
                        return rawRead;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Read a file by index, not name
        /// </summary>
        /// <param name="index">The zero-based index of the file</param>
        /// <param name="name">The file's name</param>
        /// <returns>The file's data; null if not found or an error occurred while reading</returns>
        public byte[] ReadFile(int index, out string name) {
            DateTime lastModified;
            return ReadFile(index, out name, out lastModified);
        }
        /// <summary>
        /// Read a file by index, not name
        /// </summary>
        /// <param name="index">The zero-based index of the file</param>
        /// <param name="name">The file's name</param>
        /// <param name="lastModified">The file's last modified date/time</param>
        /// <returns>The file's data; null if not found or an error occurred while reading</returns>
        public byte[] ReadFile(int index, out string name, out DateTime lastModified) {
            name = null;
            if ((index >= 0) && (_centralHeaders.Count > index)) {
                ZipCentralHeader ch = _centralHeaders[index];
                name = ch.Name;
                lastModified = ch.LastModified;
                return ReadFile(name);
            }
            lastModified = DateTime.MinValue;
            return null;
        }
        /// <summary>
        /// Decompress the data in a byte array
        /// </summary>
        /// <param name="compressed">The compressed data</param>
        /// <param name="length">The uncompressed length</param>
        /// <returns>The uncompressed data; null if there was no data</returns>
        public static byte[] DecompressByteArray([CanBeNull] byte[] compressed, int length) {
            if (compressed != null) {
                using (MemoryStream inFile = new MemoryStream(compressed)) {
                    using (MemoryStream outFile = new MemoryStream()) {
                        _provider.Decompress(inFile, outFile, length);
                        outFile.Seek(0, SeekOrigin.Begin);
                        byte[] uncompressed = new byte[length];
                        outFile.Read(uncompressed, 0, length);
                        return uncompressed;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Decompress a <see cref="Stream"/>
        /// </summary>
        /// <param name="compressed">The compressed <see cref="Stream"/></param>
        /// <param name="uncompressed">The uncompressed stream to return</param>
        /// <param name="length">The uncompressed length</param>
        public static void DecompressStream(Stream compressed, Stream uncompressed, int length) {
            _provider.Decompress(compressed, uncompressed, length);
        }
        /// <summary>
        /// Compress a <see cref="Stream"/>
        /// </summary>
        /// <param name="uncompressed">The uncompressed <see cref="Stream"/></param>
        /// <param name="compressed">The compressed stream to return</param>
        public static void CompressStream(Stream uncompressed, Stream compressed) {
            _provider.Compress(uncompressed, compressed);
        }
        /// <summary>
        /// Process progress being reported.  <see cref="_progressHandler"/> may be null for case to be ignored.
        /// </summary>
        /// <param name="current">Current value</param>
        /// <param name="name">Current name</param>
        /// <param name="total">Total value</param>
        /// <param name="abort">True if the operation should be aborted</param>
        private void OnProgress(int current, string name, int total, ref bool abort) {
            if (_progressHandler != null)
                _progressHandler(this, current, name, total, ref abort);
        }
        /// <summary>
        /// Get the total length of the zip file in bytes
        /// </summary>
        /// <returns>The total size</returns>
        /// <remarks>The total size is inclusive of all headers in the file</remarks>
        public int GetTotalLength() {
            int size = 0;
            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (!ch.Deleted) {
                    size += (int) ch.DataLength;
                    size += ch.ToArray().Length;
                }
            }
            size += _zipDirHeader.ToArray().Length;
            return size;
        }
        /// <summary>
        /// Write this <see cref="XactZip"/> to the given output <see cref="Stream"/>
        /// </summary>
        /// <param name="writeStream">The target stream for saving</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool Write([NotNull]Stream writeStream) {
            try {
                foreach (ZipCentralHeader ch in _centralHeaders) {
                    if (!ch.Deleted) {
                        byte[] rawFile = ReadRawFile(ch);
                        if (rawFile == null) return false;

                        writeStream.Write(rawFile, 0, rawFile.Length);
                    }
                }

                ResetPositions();
                foreach (ZipCentralHeader ch in _centralHeaders) {
                    if (!ch.Deleted) {
                        var chData = ch.ToArray() ?? new byte[0];
                        writeStream.Write(chData, 0, chData.Length);
                    }
                }

                byte[] zddbData = _zipDirHeader.ToArray() ?? new byte[0];
                writeStream.Write(zddbData, 0, zddbData.Length);
                writeStream.Flush();
            } catch {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Write this <see cref="XactZip"/> to a byte array
        /// </summary>
        /// <param name="fullData">The target byte array</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool Write(out byte[] fullData) {
            fullData = new byte[GetTotalLength()];
            int idx = 0;
            try {
                foreach (ZipCentralHeader ch in _centralHeaders) {
                    if (!ch.Deleted) {
                        byte[] rawFile = ReadRawFile(ch);
                        if (rawFile == null) return false;

                        Array.Copy(rawFile, 0, fullData, idx, rawFile.Length);
                        idx += rawFile.Length;
                    }
                }

                ResetPositions();
                foreach (ZipCentralHeader ch in _centralHeaders) {
                    if (!ch.Deleted) {
                        var chData = ch.ToArray() ?? new byte[0];
                        Array.Copy(chData, 0, fullData, idx, chData.Length);
                        idx += chData.Length;
                    }
                }

                var zddbData = _zipDirHeader.ToArray() ?? new byte[0];
                Array.Copy(zddbData, 0, fullData, idx, zddbData.Length);
            } catch {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Determine if the file can be truncated in place while saves to itself
        /// </summary>
        /// <returns>True if the file can be truncated; false otherwise</returns>
        private bool CanTruncate() {
            bool canTruncate = true;
            bool foundModified = false;

            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (foundModified) {
                    if (!ch.Added && !ch.Deleted) {
                        canTruncate = false;
                        break;
                    }
                    continue;
                }
                if (ch.Added || ch.Deleted) foundModified = true;
            }
            return canTruncate;
        }
        /// <summary>
        /// Truncate the zip file at the first modified header and append the data
        /// </summary>
        /// <returns>True if successful; false otherwise</returns>
        private bool WriteTruncate() {
            try {
                using (FileStream writeStream = new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite)) {
                    bool truncated = false;
                    ResetPositions();

                    foreach (ZipCentralHeader ch in _centralHeaders) {
                        if (!truncated && (ch.Deleted || ch.Added)) {
                            if (ch.Deleted) {
                                writeStream.SetLength(ch.OldOffset);
                            } else {
                                writeStream.SetLength(ch.Offset);
                            }
                            writeStream.Seek(0, SeekOrigin.End);
                            truncated = true;
                        }
                        if (ch.Added) {
                            byte[] cmpData = ch.GetCompressedData() ?? new byte[0];
                            byte[] lhData = ch.GetLocalHeader() ?? new byte[0];
                            writeStream.Write(lhData, 0, lhData.Length);
                            writeStream.Write(cmpData, 0, cmpData.Length);
                        }
                    }
                    if (!truncated) {
                        long dataEnd = 0;
                        foreach (ZipCentralHeader ch in _centralHeaders) {
                            dataEnd += ch.DataLength;
                        }
                        writeStream.SetLength(dataEnd);
                        writeStream.Seek(0, SeekOrigin.End);
                    }
                    ResetPositions();

                    foreach (ZipCentralHeader ch in _centralHeaders) {
                        if (!ch.Deleted) {
                            var chData = ch.ToArray() ?? new byte[0];
                            writeStream.Write(chData, 0, chData.Length);
                        }
                    }

                    var zhdb = _zipDirHeader.ToArray() ?? new byte[0];
                    writeStream.Write(zhdb, 0, zhdb.Length);
                }
            } catch {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Get all the files in this zip
        /// </summary>
        /// <param name="path">The path to prefix to all files</param>
        /// <param name="files">The combined list of files (keys) and their respective headers</param>
        private void GetAllFiles([NotNull] string path, [NotNull]out Dictionary<FileInfo, ZipCentralHeader> files) {
            Dictionary<string, ZipCentralHeader> f, d;
            GetAllItems(_mustStartWith, _mustContain, _mayNotContain, out f, out d);
            files = new Dictionary<FileInfo, ZipCentralHeader>();
            foreach (KeyValuePair<string, ZipCentralHeader> file in f) {
                files.Add(new FileInfo(Path.Combine(path, file.Key)), file.Value);
            }
        }
        /// <summary>
        /// Get all the files and directories in this zip
        /// </summary>
        /// <param name="files">The list of files as a <see cref="SysDictionary{T}"/></param>
        /// <param name="directories">The list of directories as a <see cref="SysDictionary{T}"/></param>
        public void GetAllItems([NotNull] out SysDictionary<string> files, [NotNull]out SysDictionary<string> directories) {
            Dictionary<string, ZipCentralHeader> f, d;
            GetAllItems(_mustStartWith, _mustContain, _mayNotContain, out f, out d);
            files = new SysDictionary<string>();
            foreach (string filename in f.Keys) {
                if (filename != null) files.Add(filename);
            }

            directories = new SysDictionary<string>();
            foreach (string dir in d.Keys) {
                if (dir != null) directories.Add(dir);
            }
        }
        /// <summary>
        /// Get all the files and directories in this zip
        /// </summary>
        /// <param name="mustStartWith">The mandatory string that must be present at the start of the files' relative
        /// path; if null, this check will not be performed</param>
        /// <param name="mustContain">List of all strings that must be present in the files' relative path; if null,
        /// this check will not be performed.  If one entry is found in mustContain, it is treated as the only entry
        /// that's checked.</param>
        /// <param name="mayNotContain">List of all strings none of which may be present in the files' relative
        /// path; if null, this check will not be performed</param>
        /// <param name="files">The combined list of files (keys) and their respective headers.  Filenames will
        /// have the mustStartWith string removed.</param>
        /// <param name="directories">The list of directories. Paths will have the mustStartWith string removed.</param>
        private void GetAllItems([CanBeNull] string mustStartWith, [CanBeNull] IEnumerable<string> mustContain, [CanBeNull] IEnumerable<string> mayNotContain, [NotNull]out Dictionary<string, ZipCentralHeader> files, [NotNull]out Dictionary<string, ZipCentralHeader> directories) {
            files = new Dictionary<string, ZipCentralHeader>();
            directories = new Dictionary<string, ZipCentralHeader>();
            string mustStartWithComp = null;
            if (!string.IsNullOrEmpty(mustStartWith)) {
                mustStartWithComp = ZipCentralHeader.GetCompareName(mustStartWith);
            }

            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (ch.Deleted) continue;
                string name = ch.Name ?? string.Empty;
                string filename = name;
                bool accepts = true;
                if (mustStartWithComp != null) {
                    accepts = false;
                    if (ch.CompareName.StartsWith(mustStartWithComp)) {
                        filename = filename.Substring(mustStartWith.Length);
                        accepts = true;
                    }
                }
                if (accepts && mustContain != null) {
                    accepts = false;
                    foreach (string mustInclude in mustContain) {
                        if (mustInclude == null || ch.CompareName.IndexOf(mustInclude) >= 0) {
                            accepts = true;
                            break;
                        }
                    }
                }
                if (accepts && mayNotContain != null) {
                    foreach (string mustExclude in mayNotContain) {
                        if (mustExclude == null || ch.CompareName.IndexOf(mustExclude) >= 0) {
                            accepts = false;
                            break;
                        }
                    }
                }

                if (!accepts) continue;
                if (ch.CompressedLength == 0 && ch.UncompressedLength == 0 && name.Length > 0 && name[name.Length - 1] == Path.DirectorySeparatorChar) {
                    directories.Add(filename, ch);
                } else {
                    files.Add(filename, ch);
                }
            }
        }
        /// <summary>
        /// Write each file to its destination
        /// </summary>
        /// <param name="path">The root to write to</param>
        /// <param name="unzippedFiles">All the files that were unzipped</param>
        /// <param name="reason">The reason if the write failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool WriteUncompressed([NotNull] string path, [CanBeNull]ICollection<FileInfo> unzippedFiles, [CanBeNull] out string reason) {
            Stream readStream = null;
            try {
                // Get the list of files and directories to include
                Dictionary<string, ZipCentralHeader> files, directories;
                GetAllItems(_mustStartWith, _mustContain, _mayNotContain, out files, out directories);

                bool abort = false;
                int count = 0;
                int totalCount = directories.Count + files.Count;
                var dirs = new SysDictionary<string>();
                foreach (KeyValuePair<string, ZipCentralHeader> dirNode in directories) {
                    OnProgress(count++, dirNode.Value.Name, totalCount, ref abort);
                    if (abort) {
                        reason = SysRS.USER_ABORTED_OPERATION;
                        return false;
                    }
                    var di = new DirectoryInfo(Path.Combine(path, dirNode.Key));
                    if (!IsUnderPath(di.FullName, path)) {
                        reason = SysRS.GZ_FILE_IS_NOT_IN_DIRECTORY(dirNode.Value.Name, path);
                        return false;
                    }
                    if (di.Name.Length > 0) {
                        if (!Directory.Exists(di.FullName))
                            Directory.CreateDirectory(di.FullName);
                        dirs.Add(di.FullName.ToLower());
                    }
                }
                foreach (KeyValuePair<string, ZipCentralHeader> fileNode in files) {
                    OnProgress(count++, fileNode.Value.Name, totalCount, ref abort);
                    if (abort) {
                        reason = SysRS.USER_ABORTED_OPERATION;
                        return false;
                    }
                    var fi = new FileInfo(Path.Combine(path, fileNode.Key));
                    if (!IsUnderPath(fi.FullName, path)) {
                        reason = SysRS.GZ_FILE_IS_NOT_IN_DIRECTORY(fileNode.Value.Name, path);
                        return false;
                    }
                    if (!dirs.Contains(fi.Directory.FullName.ToLower()) && !Directory.Exists(fi.Directory.FullName)) {
                        Directory.CreateDirectory(fi.Directory.FullName);
                    }

                    if (fi.Name.Length <= 0) continue;
                    ZipCentralHeader ch = fileNode.Value;
                    string filename = fi.FullName;
                    if (ch.Added) {
                        byte[] cmpData = ch.GetCompressedData();

                        byte[] data = ch.IsCompressed ? DecompressByteArray(cmpData, (int) ch.UncompressedLength) : cmpData;

                        SysFile.WriteAllBytes(filename, data ?? new byte[0]);
                    } else {
                        if ((readStream == null) && !GetReadStream(out readStream)) {
                            reason = SysRS.GZ_COULD_NOT_READ_ZIP_STREAM;
                            return false;
                        }

                        readStream.Seek(ch.OldOffset + ch.GetLocalHeader().Length + ch.LocalExtraLength, SeekOrigin.Begin);
                        if (!ch.IsCompressed) {
                            var rawData = new byte[(int) ch.CompressedLength];
                            readStream.Read(rawData, 0, (int) ch.CompressedLength);
                            SysFile.WriteAllBytes(filename, rawData);
                        } else {
                            using (var file = new FileStream(filename, FileMode.Create)) {
                                DecompressStream(readStream, file, (int) ch.UncompressedLength);
                            }
                        }
                    }

                    SysFile.SetLastWriteTime(filename, ch.LastModified);

                    if (unzippedFiles != null)
                        unzippedFiles.Add(fi);
                }
                OnProgress(totalCount, string.Empty, totalCount, ref abort);
                if (abort) {
                    reason = SysRS.USER_ABORTED_OPERATION;
                    return false;
                }
            } catch (Exception ex) {
                reason = ex.Message;
                return false;
            } finally {
                if (readStream != null) readStream.Dispose();
            }

            reason = null;
            return true;
        }
        /// <summary>
        /// Determine if the file's timestamp exists and puts it after the requested time
        /// </summary>
        /// <param name="name">The filename</param>
        /// <param name="startTime">The start time to check</param>
        /// <returns>True if the time-stamp of the file is greater than or equal to the start time</returns>
        [MethodCertified(Review = MethodReview.ContainsLegacyCode)]
        internal static bool IsTimeAfter([NotNull] string name, [NotNull]XWDateTime startTime) {
            string justTimestamp = name;
            if (justTimestamp.IndexOf('.') > 0) justTimestamp = justTimestamp.Substring(0, justTimestamp.IndexOf('.'));
            uint sv;
            if (uint.TryParse(justTimestamp, out sv)) {
                uint numStartSecs = startTime.GetNumSeconds();
                if (sv < 1000000000)
                    sv *= 10;
                if (sv != 0 && numStartSecs == 0)
                    return true;
                if (sv >= numStartSecs - 1)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Copy to a new zip file without compressing files
        /// </summary>
        /// <param name="newZip">The destination zip</param>
        internal void CopyTo([NotNull] XactZip newZip) {
            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (ch.Deleted) continue;
                using (Stream readStream = ReadRawData(ch)) {
                    if (readStream != null)
                        newZip.AddRaw(readStream, ch, ch.Name);
                }
            }
        }
        /// <summary>
        /// Copy to a new zip file without compressing files
        /// </summary>
        /// <param name="newZip">The destination zip</param>
        /// <param name="startTime">Only change files after the given date/time</param>
        internal void CopyTo([NotNull] XactZip newZip, XWDateTime startTime) {
            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (ch.Deleted) continue;
                if ((ch.Name == null) || (startTime == null) || (IsTimeAfter(ch.Name, startTime))) {
                    using (Stream readStream = ReadRawData(ch)) {
                        if (readStream != null)
                            newZip.AddRaw(readStream, ch, ch.Name);
                    }
                }
            }
        }
        /// <summary>
        /// Copy to a new zip file without compressing files
        /// </summary>
        /// <param name="newZip">The destination zip</param>
        /// <param name="files">The list of files to work with</param>
        /// <param name="exclude">True if the files list should be excluded; false otherwise</param>
        public void CopyTo([NotNull] XactZip newZip, List<string> files, bool exclude) {
            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (ch.Deleted) continue;
                if ((files == null) || ((!files.Contains(ch.Name)) == exclude)) {
                    using (Stream readStream = ReadRawData(ch)) {
                        if (readStream != null)
                            newZip.AddRaw(readStream, ch, ch.Name);
                    }
                }
            }
        }
        /// <summary>
        /// Copy a specific file to a new zip file without compressing files
        /// </summary>
        /// <param name="newZip">The destination zip</param>
        /// <param name="origName">The original file name to copy</param>
        /// <param name="newName">The new file name to save</param>
        /// <returns>True if the original file entry exists; false otherwise</returns>
        internal bool CopyTo([NotNull] XactZip newZip, string origName, string newName) {
            ZipCentralHeader ch = GetHeaderByName(origName);
            if (ch != null) {
                using (Stream readStream = ReadRawData(ch)) {
                    if (readStream != null)
                        newZip.AddRaw(readStream, ch, newName);
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Save this <see cref="XactZip"/> to a file
        /// </summary>
        /// <param name="filename">The filename to save to.  The file will be truncated if
        /// <see cref="CanTruncate"/> is true.</param>
        /// <param name="reset">Reset all previous headers from this file</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool SaveToFile([NotNull] string filename, bool reset) {
            // Create a header if there isn't one yet
            if (_zipDirHeader == null)
                _zipDirHeader = new ZipDirHeader();

            try {
                bool writeToTemp = false;
                bool truncateFile = false;
                // If this file already exists, we can truncate it if all other data is also untouched.
                string newFilename = Path.GetFullPath(filename);
                string realFilename = null;
                if (!string.IsNullOrEmpty(Filename)) {
                    string path = Path.GetDirectoryName(Filename) ?? string.Empty;

                    realFilename = Path.GetFullPath(Filename);

                    if (string.Compare(newFilename, realFilename, StringComparison.OrdinalIgnoreCase) == 0) {
                        truncateFile = CanTruncate();
                        if (!truncateFile) {
                            writeToTemp = true;
                            newFilename = SysFile.GetTempFilename(path, "zip", ".zip", false);
                        }
                    }
                }

                // Save the zip
                bool success;
                if (truncateFile) {
                    success = WriteTruncate();
                } else {
                    using (var writeStream = new FileStream(newFilename, FileMode.Create, FileAccess.Write)) {
                        success = Write(writeStream);
                    }
                }

                // If we have to swap, we must do it now
                if (writeToTemp && success) {
                    File.Delete(realFilename);
                    if (newFilename != null)
                        File.Move(newFilename, realFilename);
                }

                // Reset the file and reset the headers
                if ((truncateFile || writeToTemp || reset)) {
                    if (success) {
                        ResetHeaders();
                        ResetReadStream(filename);
                    }
                }
                return success;
            } catch {
                return false;
            }
        }
        /// <summary>
        /// Save this <see cref="XactZip"/> to a byte array
        /// </summary>
        /// <param name="reset">Reset all headers after writing</param>
        /// <param name="data">The byte array</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool SaveToByteArray(bool reset, out byte[] data) {
            // Create a header if there isn't one yet
            if (_zipDirHeader == null) _zipDirHeader = new ZipDirHeader();
            data = null;

            try {
                // Save the zip
                if (!Write(out data)) return false;

                // Reset the headers
                if (reset) {
                    ResetHeaders();
                    ResetReadStream(data);
                }
            } catch {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unzip (write) files to destination
        /// </summary>
        /// <param name="path">The destination folder</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool Unzip([NotNull] string path, [CanBeNull] out string reason) {
            return Unzip(path, null, out reason);
        }
        /// <summary>
        /// Unzip (write) files to destination
        /// </summary>
        /// <param name="path">The destination folder</param>
        /// <param name="files">A list of files that were unzippped</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool Unzip([NotNull] string path, [CanBeNull] ICollection<FileInfo> files, [CanBeNull] out string reason) {
            try {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            } catch (Exception ex) {
                reason = ex.Message;
                return false;
            }
            return WriteUncompressed(path, files, out reason);
        }
        /// <summary>
        /// Close this <see cref="XactZip"/> and release all of its resources
        /// </summary>
        /// <param name="deleteFile">Delete the associated file from disk</param>
        public void Close(bool deleteFile) {
            _centralHeaders.Clear();
            _zipDirHeader = null;

            // Release the in-memory data
            _zipData = null;
            // Remove the file if desired
            if (deleteFile && !string.IsNullOrEmpty(Filename) && File.Exists(Filename))
                File.Delete(Filename);
            Filename = null;
        }
        /// <summary>
        /// Check the existence of a file
        /// </summary>
        /// <param name="filename">The filename to check</param>
        /// <param name="reason">The reason why the check failed; null if it passed</param>
        /// <returns>True if the file exists; false otherwise</returns>
        private static bool FileExists([NotNull] string filename, [CanBeNull] out string reason) {
            if (!File.Exists(filename)) {
                reason = SysRS.GZ_FILE_DOESNT_EXIST(filename);
                return false;
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Check to see if the given path is a sub-folder or file of the given path
        /// </summary>
        /// <param name="path">The path to check</param>
        /// <param name="basePath">The base folder</param>
        /// <returns>Relative path if so; otherwise null</returns>
        private static bool IsUnderPath([NotNull] string path, [CanBeNull] string basePath) {
            string b = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string p = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(p, b, StringComparison.OrdinalIgnoreCase) ||
                   p.StartsWith(b + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Check to see if the given path is a sub-folder or file of the given path
        /// </summary>
        /// <param name="path">The path to check</param>
        /// <param name="basePath">The base folder</param>
        /// <returns>Relative path if so; otherwise null</returns>
        public static string GetRelativePath([NotNull] string path, [NotNull] string basePath) {
            string p = path.TrimEnd(Path.DirectorySeparatorChar);
            string b = basePath.TrimEnd(Path.DirectorySeparatorChar);
            if (p.StartsWith(b, StringComparison.CurrentCultureIgnoreCase)) {
                return p.Substring(b.Length).TrimStart(Path.DirectorySeparatorChar);
            }
            return null;
        }
        /// <summary>
        /// Add a file to this zip
        /// </summary>
        /// <param name="filename">The filename within which there exist the file</param>
        /// <param name="basePath">The root of path</param>
        /// <param name="reason">The reason if the add failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool AddFile([NotNull] string filename, [NotNull] string basePath, [CanBeNull] out string reason) {
            try {
                // Check for the existence of the file (will be null if exists).
                if (!FileExists(filename, out reason)) return false;

                // Verify we have a valid zipname
                string path;
                if (!SysFile.IsValidZipFileName(filename, out path)) {
                    reason = SysRS.INVALID_ZIP_FILE_NAME(filename, path ?? "<null>");
                    return false;
                }

                byte[] file = SysFile.ReadAllBytes(filename) ?? new byte[0];
                var lastModified = File.GetLastWriteTime(filename);

                string name = GetRelativePath(filename, basePath);
                if (name == null) {
                    reason = string.Format(SysRS.GZ_FILE_IS_NOT_IN_DIRECTORY(filename, basePath));
                    return false;
                }

                AddFile(name, file, lastModified);
            } catch (Exception ex) {
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }
        /// <summary>
        /// Add a file to this zip with the filename preserved
        /// </summary>
        /// <param name="filename">The filename to add</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool AddFile(string filename, [CanBeNull] out string reason) {
            var path = Path.GetDirectoryName(filename) ?? string.Empty;
            var name = Path.GetFileName(filename) ?? string.Empty;
            if (string.Compare(name, XACT_DOC_FILE, StringComparison.OrdinalIgnoreCase) == 0) {
                name = XACT_DOC_FILE;
            }
            filename = Path.Combine(path, name);

            return AddFile(filename, path, out reason);
        }
        /// <summary>
        /// Add a file with the given contents
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="uncompressedData">The uncompressed contents</param>
        /// <returns>The final header type for these contents</returns>
        private ZipCentralHeader AddFileReturnHeader([NotNull] string name, [NotNull]byte[] uncompressedData) {
            if (_zipDirHeader == null) _zipDirHeader = new ZipDirHeader();

            var ch = new ZipCentralHeader(name) {
                Added = true,
                UncompressedLength = (uint) uncompressedData.Length,
                CRC = CRCZip.GetCRC(uncompressedData)
            };

            if (name.EndsWith(".JPG", StringComparison.CurrentCultureIgnoreCase) || name.EndsWith(".ZIP", StringComparison.CurrentCultureIgnoreCase)) {
                ch.CompressedData = uncompressedData;
            } else {
                var data = AttemptToCompressData(uncompressedData);
                ch.CompressedData = data.Item1;
                ch.IsCompressed = data.Item2;
            }
            return ch;
        }
        /// <summary>
        /// Add a file with the given contents using a delegate
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="getUncompressedData">The delegate used to return the uncompressed contents</param>
        /// <returns>The final header type for these contents</returns>
        private ZipCentralHeader AddFileReturnHeader([NotNull] string name, [NotNull] Func<byte[]> getUncompressedData) {
            if (_zipDirHeader == null) _zipDirHeader = new ZipDirHeader();

            var ch = new ZipCentralHeader(name) {
                Added = true
            };

            if (name.EndsWith(".JPG", StringComparison.CurrentCultureIgnoreCase) || name.EndsWith(".ZIP", StringComparison.CurrentCultureIgnoreCase)) {
                ch.GetCompressedDataMethod = header => {
                    var data = getUncompressedData();
                    header.UncompressedLength = (uint) data.Length;
                    header.CRC = CRCZip.GetCRC(data);
                    return data;
                };
            } else {
                ch.GetCompressedDataMethod = header => {
                    var data = getUncompressedData();

                    header.UncompressedLength = (uint) data.Length;
                    header.CRC = CRCZip.GetCRC(data);

                    Tuple<byte[], bool> smallest = AttemptToCompressData(getUncompressedData());
                    header.IsCompressed = smallest.Item2;
                    return smallest.Item1;
                };
            }

            return ch;
        }
        /// <summary>
        /// Determine the best possible compression and return that to the caller
        /// </summary>
        /// <param name="uncompressedData">The uncompressed data to act on</param>
        /// <returns> A <see cref="Tuple"/> containing the best compression array and if the array should be
        /// interpreted as being compressed.</returns>
        private Tuple<byte[], bool> AttemptToCompressData(byte[] uncompressedData) {
            byte[] cmpData;
            using (MemoryStream uncompStream = new MemoryStream(uncompressedData)) {
                using (MemoryStream cmpStream = new MemoryStream()) {
                    CompressStream(uncompStream, cmpStream);
                    cmpData = new byte[cmpStream.Length];
                    cmpStream.Seek(0, SeekOrigin.Begin);
                    cmpStream.Read(cmpData, 0, (int) cmpStream.Length);
                }
            }
            return cmpData.Length >= uncompressedData.Length
                ? Tuple.Create(uncompressedData, false)
                : Tuple.Create(cmpData, true);
        }
        /// <summary>
        /// Add a file with the given contents
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="uncompressedData">The uncompressed contents</param>
        public void AddFile([NotNull] string name, [NotNull] byte[] uncompressedData) {
            ZipCentralHeader originalHeader = GetHeaderByName(_originalCentralHeaders, name);
            AddFile(name, uncompressedData, originalHeader, false);
        }
        /// <summary>
        /// Add a file with the given contents using a delegate
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="getUncompressedData">The delegate used to return the uncompressed contents</param>
        public void AddFile([NotNull] string name, [NotNull] Func<byte[]> getUncompressedData) {
            ZipCentralHeader originalHeader = GetHeaderByName(_originalCentralHeaders, name);
            AddFile(name, getUncompressedData, originalHeader, false);
        }
        /// <summary>
        /// Add a file with the given contents
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="uncompressedData">The uncompressed contents</param>
        /// <param name="originalHeader">The original header</param>
        private void AddFile([NotNull]string name, [NotNull]byte[] uncompressedData, ZipCentralHeader originalHeader) {
            AddFile(name, uncompressedData, originalHeader, false);
        }
        /// <summary>
        /// Add a file with the given contents
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="uncompressedData">The uncompressed contents</param>
        /// <param name="originalHeader">The original header</param>
        /// <param name="keepOriginalDateTime">True to keep the original date/time header</param>
        internal void AddFile([NotNull]string name, [NotNull]byte[] uncompressedData, ZipCentralHeader originalHeader, bool keepOriginalDateTime) {
            ZipCentralHeader zch = AddFileReturnHeader(name, uncompressedData);
            bool resetTimestamp = false;
            if (originalHeader != null) {
                // There are two cases:
                // 1) The sending device is a server: The original DateTime should not be changed.  Otherwise
                //    we break many other things like Pocket-to-Desktop syncs.
                // 2) The sending device is a client (Pocket, Touch, Mobile, etc): we want to ignore the datestamp
                //    and use the new datestamp to tell the client to re-download the file.  A client zip is different
                //    than the original because the user modified the file on the device.
                // Therefoere, we decided that the best method to determine the resetTimestamp was the following:
                //    1) Look at the file contents: new CRC vs. existing CRC
                //    2) Look at the file length: new UncompressedLength vs. existing UncompressedLength
                // If either the file contents or the file length are different, we reset the date stamps
                // on the assumption that the client has changed the file and did not preserve the DataStamp.
                // If the file contents and file lengths are the same, the file could've been uploaded by
                // the server in the first place, in which case, we should preserve the datestamps.
                if ((keepOriginalDateTime == true) ||
                    ((originalHeader.UncompressedLength == zch.UncompressedLength) &&
                     (originalHeader.CRC == zch.CRC))) {
                    resetTimestamp = true;
                }
            }
            zch.LastModified = resetTimestamp
                                    ? originalHeader.LastModified
                                    : DateTime.Now;
            AddHeader(zch);
        }
        /// <summary>
        /// Add a file with the given contents using a delegate
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="getUncompressedData">The delegate used to return the uncompressed contents</param>
        /// <param name="originalHeader">The original header</param>
        /// <param name="keepOriginalDateTime">True to keep the original date/time header</param>
        internal void AddFile([NotNull] string name, [NotNull] Func<byte[]> getUncompressedData, ZipCentralHeader originalHeader, bool keepOriginalDateTime) {
            ZipCentralHeader zch = AddFileReturnHeader(name, getUncompressedData);

            bool resetTimestamp = false;
            if (originalHeader != null) {
                resetTimestamp = keepOriginalDateTime;
            }
            zch.LastModified = resetTimestamp ? originalHeader.LastModified : DateTime.Now;

            AddHeader(zch);
        }
        /// <summary>
        /// Add a file with the given contents
        /// </summary>
        /// <param name="name">The name as it should appear under the root</param>
        /// <param name="uncompressedData">The uncompressed contents</param>
        /// <param name="lastModified">The last modified date</param>
        public void AddFile([NotNull] string name, [NotNull] byte[] uncompressedData, DateTime lastModified) {
            var zch = AddFileReturnHeader(name, uncompressedData);
            zch.LastModified = lastModified;
            AddHeader(zch);
        }
        /// <summary>
        /// Add a directory to this zip
        /// </summary>
        /// <param name="path">The directory to add including subfolders and contents</param>
        /// <param name="basePath">The root path to add</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        private bool AddDirectory([NotNull] string path, [NotNull] string basePath, [CanBeNull] out string reason) {
            foreach (string dir in Directory.GetDirectories(path)) {
                if (dir == null) continue;
                if (!AddDirectory(dir, basePath, out reason)) return false;
            }

            foreach (string file in Directory.GetFiles(path)) {
                if (file == null) continue;
                if (!AddFile(file, basePath, out reason)) return false;
            }

            reason = null;
            return true;
        }
        /// <summary>
        /// Add a file without compressing it
        /// </summary>
        /// <param name="stream">The compressed file stream</param>
        /// <param name="oldCH">The original header</param>
        /// <param name="newName">The new name of the file as it appears in the zip</param>
        private void AddRaw([NotNull] Stream stream, [NotNull] ZipCentralHeader oldCH, string newName) {
            // Create a header if there isn't one yet
            if (_zipDirHeader == null)
                _zipDirHeader = new ZipDirHeader();

            var byteCompData = new byte[oldCH.CompressedLength];
            stream.Read(byteCompData, 0, (int) oldCH.CompressedLength);

            var zch = new ZipCentralHeader(newName) {
                                                        Added = true,
                                                        LastModified = oldCH.LastModified,
                                                        UncompressedLength = oldCH.UncompressedLength,
                                                        CRC = oldCH.CRC,
                                                        CompressedData = byteCompData,
                                                        IsCompressed = oldCH.IsCompressed
                                                    };

            AddHeader(zch);
        }
        /// <summary>
        /// Remove a file from this zip
        /// </summary>
        /// <param name="name">The name of the file to remove</param>
        /// <returns>True if the file was removed</returns>
        public bool RemoveFile(string name) {
            ZipCentralHeader ch = GetHeaderByName(name);

            if (ch != null) {
                RemoveHeader(ch);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Add a <see cref="ZipCentralHeader"/> to the list as read from a normal file
        /// </summary>
        /// <param name="array">The byte array in which the header exists</param>
        /// <param name="begin">The array's start of header</param>
        /// <param name="end">The array's end of header</param>
        private void AddCH([NotNull] byte[] array, int begin, int end) {
            int length = end - begin;
            byte[] headerBytes = new byte[length];
            Array.Copy(array, begin, headerBytes, 0, length);
            var ch = new ZipCentralHeader(headerBytes);
            _centralHeaders.Add(ch);
            _originalCentralHeaders.Add(new ZipCentralHeader(ch));
        }
        /// <summary>
        /// Initialize the central header list with the byte array
        /// </summary>
        /// <param name="chdArray">The byte array from which to initialize</param>
        private void InitCH([NotNull] byte[] chdArray) {
            int chdStart = 0;
            int chdEnd = 46;

            while (chdEnd + 3 < chdArray.Length) {
                if ((chdArray[chdEnd] == 'P') && (chdArray[chdEnd + 1] == 'K') && (chdArray[chdEnd + 2] == 1) &&
                    (chdArray[chdEnd + 3] == 2)) {
                    AddCH(chdArray, chdStart, chdEnd);
                    chdStart = chdEnd;
                    chdEnd = chdStart + 46;
                } else {
                    chdEnd += 1;
                }
            }
            AddCH(chdArray, chdStart, chdArray.Length);
        }
        /// <summary>
        /// Initialize the Local Header Extras that reside in quasi-limbo
        /// </summary>
        private void InitLocalExtras() {
            Stream readStream;
            if (GetReadStream(out readStream)) {
                try {
                    foreach (ZipCentralHeader ch in _centralHeaders) {
                        var lhd = new byte[30];
                        readStream.Seek(ch.OldOffset, SeekOrigin.Begin);
                        readStream.Read(lhd, 0, 30);
                        ch.LocalExtraLength = SysConvert.ArrayTo2ByteUInt(lhd, 28);
                    }
                    return;
                } finally {
                    readStream.Dispose();
                }
            }
        }
        /// <summary>
        /// Reset headers so that new headers may be written
        /// </summary>
        private void ResetHeaders() {
            var deletedHeaders = new List<ZipCentralHeader>();

            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (ch.Deleted) {
                    deletedHeaders.Add(ch);
                } else {
                    if (ch.Added) {
                        ch.Added = false;
                        ch.CompressedData = null;
                    }
                    ch.OldOffset = ch.Offset;
                }
            }

            foreach (ZipCentralHeader ch in deletedHeaders)
                _centralHeaders.Remove(ch);
        }
        /// <summary>
        /// Add a header to this zip
        /// <remarks>Replaces a header of the same name</remarks>
        /// </summary>
        /// <param name="ch">The new header</param>
        private void AddHeader([NotNull] ZipCentralHeader ch) {
            ZipCentralHeader oldCH = null;

            foreach (ZipCentralHeader fileCH in _centralHeaders) {
                if (fileCH.CompareName == ch.CompareName)
                    if (fileCH.Added)
                        oldCH = fileCH;
                    else
                        fileCH.Deleted = true;
            }

            if (oldCH != null)
                _centralHeaders.Remove(oldCH);

            _centralHeaders.Add(ch);
        }
        /// <summary>
        /// Remove a header from this zip and its data, if desired
        /// </summary>
        /// <param name="ch">The header to remove from this zip</param>
        private void RemoveHeader([NotNull] ZipCentralHeader ch) {
            if (ch.Added)
                _centralHeaders.Remove(ch);
            else
                ch.Deleted = true;

            ResetPositions();
        }
        /// <summary>
        /// Reset all header data positions and sizes
        /// </summary>
        private void ResetPositions() {
            uint cd = 0;
            uint d = 0;
            uint osBytes = 0;
            uint lfCount = 0;
            foreach (ZipCentralHeader ch in _centralHeaders) {
                if (!ch.Deleted) {
                    cd += (uint) ch.ToArray().Length;
                    d += ch.DataLength;
                    ch.Offset = osBytes;
                    osBytes += ch.DataLength;
                    lfCount++;
                }
            }
            _zipDirHeader.CHLength = cd;
            _zipDirHeader.DataLength = d;
            _zipDirHeader.Count = lfCount;
        }
        /// <summary>
        /// Decompress a bare byte array returning an uncompressed result
        /// </summary>
        /// <param name="bytes">The <see cref="XactZip"/> data</param>
        /// <param name="doc">The document holding header information</param>
        /// <returns>The uncompressed data</returns>
        internal static byte[] DecompressZip(byte[] bytes, ScaledXML.IDbDoc doc) {
            if ((bytes == null) || (doc == null) || (doc.InternalFilename == null)) return null;
            string filename = doc.InternalFilename;
            var z = new XactZip();
            string reason;
            if (!z.Load(bytes, out reason) || !z.ContainsFile(filename)) {
                return null;
            }
            bytes = z.ReadFile(filename);
            if (doc.OriginalZipHeader == null) {
                doc.OriginalZipHeader = z.GetOriginalHeaderByName(filename);
            }
            return bytes;
        }
        /// <summary>
        /// Compress a bare byte array returning a <see cref="XactZip"/> result
        /// </summary>
        /// <param name="bytes">The uncompressed data</param>
        /// <param name="doc">The document holding header information</param>
        /// <returns>The <see cref="XactZip"/></returns>
        internal static byte[] CompressZip(byte[] bytes, ScaledXML.IDbDoc doc) {
            if ((bytes == null) || (doc == null) || (doc.InternalFilename == null)) return null;
            string filename = doc.InternalFilename;
            var z = new XactZip();

            z.AddFile(filename, bytes, doc.OriginalZipHeader);

            z.SaveToByteArray(false, out bytes);
            if (doc.OriginalZipHeader == null) doc.OriginalZipHeader = z.GetHeaderByName(filename);
            return bytes;
        }
        /// <summary>
        /// Set all the filters for filtering listings and unzipping
        /// </summary>
        /// <param name="mustStartWith">The mandatory string that must be present at the start of the files' relative
        /// path; if null, this check will not be performed</param>
        /// <param name="mustContain">List of all strings that must be present in the files' relative path; if null,
        /// this check will not be performed.  If one entry is found in mustContain, it is treated as the only entry
        /// that's checked.</param>
        /// <param name="mayNotContain">List of all strings none of which may be present in the files' relative
        /// path; if null, this check will not be performed</param>
        public void SetFilter(string mustStartWith, List<string> mustContain, List<string> mayNotContain) {
            ClearFilter();
            _mustStartWith = mustStartWith;
            if (mustContain != null) {
                _mustContain = new List<string>();
                foreach (string str in mustContain) {
                    _mustContain.Add(ZipCentralHeader.GetCompareName(str));
                }
            }
            if (mayNotContain != null) {
                _mayNotContain = new List<string>();
                foreach (string str in mayNotContain) {
                    _mayNotContain.Add(ZipCentralHeader.GetCompareName(str));
                }
            }
        }
        /// <summary>
        /// Clear all the filters for filtering listings and unzipping
        /// </summary>
        public void ClearFilter() {
            _mustStartWith = null;
            _mustContain = null;
            _mayNotContain = null;
        }
        /// <summary>
        /// Delete all the requested directories that are empty all the way up to the root
        /// </summary>
        /// <param name="dir">The directory to start under</param>
        /// <param name="basePath">The base folder at which to stop</param>
        /// <param name="reason">The reason if the operation failed; otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        private static bool DeleteEmptyDirs([NotNull] DirectoryInfo dir, [NotNull] string basePath, [CanBeNull] out string reason) {
            try {
                string parent = dir.FullName;
                string relativePath = GetRelativePath(parent, basePath);
                while (!string.IsNullOrEmpty(relativePath)) {
                    if (Directory.Exists(parent) && (Directory.GetFiles(parent).Length == 0) && (Directory.GetDirectories(parent).Length == 0)) {
                        Directory.Delete(parent);
                    }
                    if (dir.Parent == null) break;
                    dir = dir.Parent;
                    parent = dir.FullName;
                    relativePath = GetRelativePath(parent, basePath);
                }
            } catch (Exception ex) {
                reason = ex.Message;
                return false;
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Get all the raw bytes from a file
        /// </summary>
        /// <param name="sourceFilename">The filename to read from</param>
        /// <param name="zipBytes">The resulting bytes; null if an error occurred</param>
        /// <param name="reason">The reason that the read failed; otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        private static bool GetBytes([NotNull] string sourceFilename, [CanBeNull] out byte[] zipBytes, [CanBeNull] out string reason) {
            try {
                if (!FileExists(sourceFilename, out reason)) {
                    zipBytes = null;
                    return false;
                }
                zipBytes = SysFile.ReadAllBytes(sourceFilename);
            } catch (Exception ex) {
                zipBytes = null;
                reason = ex.Message;
                return false;
            }
            return true;
        }
         /// <summary>
        /// Create a <see cref="XactZip"/> location
        /// </summary>
        /// <param name="sourcePath">The source directory to compress</param>
        /// <param name="destFilename">The destination zip filename</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool CreateZip([NotNull] string sourcePath, [NotNull]string destFilename, [CanBeNull] out string reason) {
            if (!AddDirectory(sourcePath, sourcePath, out reason)) return false;
            return SaveToFile(destFilename, true);
        }
        /// <summary>
        /// Create a <see cref="XactZip"/> in memory
        /// </summary>
        /// <param name="sourcePath">The source directory to compress</param>
        /// <param name="bytes">The destination bytes</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool CreateZip([NotNull] string sourcePath, [NotNull] out byte[] bytes, [CanBeNull] out string reason) {
            bytes = null;
            if (!AddDirectory(sourcePath, sourcePath, out reason)) return false;
            return SaveToByteArray(true, out bytes);
        }
        /// <summary>
        /// Unzip all the files in the zip directly to a folder
        /// </summary>
        /// <param name="destPath">The destination path to write to</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool UnzipAll([NotNull] string destPath, [CanBeNull] out string reason) {
            return UnzipAll(destPath, null, out reason);
        }
        /// <summary>
        /// Unzip all the files in the zip directly to a folder
        /// </summary>
        /// <param name="destPath">The destination path to write to</param>
        /// <param name="files">A list of files that were unzipped</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool UnzipAll([NotNull] string destPath, [CanBeNull] ICollection<FileInfo> files, [CanBeNull] out string reason) {
            if (!IsLoaded) {
                reason = SysRS.GZ_ZIP_NOT_LOADED_YET;
                return false;
            }
            return WriteUncompressed(destPath, files, out reason);
        }
        /// <summary>
        /// Unzip all the files in the zip directly to a folder
        /// </summary>
        /// <param name="sourceFilename">Unzip the files from the given file</param>
        /// <param name="destPath">The destination path to write to</param>
        /// <param name="loadToMemory">Load the zip to memory for faster access (true)</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool UnzipAll([NotNull] string sourceFilename, [NotNull] string destPath, bool loadToMemory, [CanBeNull] out string reason) {
            if (loadToMemory) {
                byte[] bytes;
                if (!GetBytes(sourceFilename, out bytes, out reason)) return false;
                return UnzipAll(bytes, destPath, out reason);
            } else {
                if (!Load(sourceFilename, out reason)) return false;
                return UnzipAll(destPath, out reason);
            }
        }
        /// <summary>
        /// Unzip all the files in the byte array directly to a folder
        /// </summary>
        /// <param name="zipBytes">Unzip all the files in this byte array</param>
        /// <param name="destPath">The destination path to write to</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool UnzipAll(byte[] zipBytes, [NotNull]string destPath, [CanBeNull]out string reason) {
            return UnzipAll(zipBytes, destPath, null, out reason);
        }
        /// <summary>
        /// Unzip all the files in the byte array directly to a folder
        /// </summary>
        /// <param name="zipBytes">Unzip all the files in this byte array</param>
        /// <param name="destPath">The destination path to write to</param>
        /// <param name="files">A list of files that were unzipped</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool UnzipAll(byte[] zipBytes, [NotNull] string destPath, [CanBeNull]ICollection<FileInfo> files, [CanBeNull] out string reason) {
            if (!Load(zipBytes, out reason)) return false;
            return UnzipAll(destPath, files, out reason);
        }
        /// <summary>
        /// Delete all the files that were unzipped to a location
        /// </summary>
        /// <param name="destPath">The destination path</param>
        /// <param name="reason">The reason if the operation failed; otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool DeleteAllUnzippedFiles([NotNull] string destPath, [CanBeNull] out string reason) {
            if (!IsLoaded) {
                reason = SysRS.GZ_ZIP_NOT_LOADED_YET;
                return false;
            }

            var fi = new List<FileInfo>();
            if (!GetAllFiles(destPath, fi, out reason)) return false;
            return DeleteAllUnzippedFiles(fi, destPath, out reason);
        }
        /// <summary>
        /// Delete all the files from the given list including subfolders
        /// </summary>
        /// <param name="files">The files to be deleted</param>
        /// <param name="destPath">The base folder for moving down while deleting subfolders as they become empty</param>
        /// <param name="reason">The reason if the operation failed; otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public static bool DeleteAllUnzippedFiles([NotNull] ICollection<FileInfo> files, [NotNull] string destPath, [CanBeNull] out string reason) {
            try {
                var dirs = new Dictionary<DirectoryInfo, object>();

                // Delete all the files we extracted
                foreach (FileInfo fi in files) {
                    if (File.Exists(fi.FullName)) {
                        File.Delete(fi.FullName);
                    }

                    if (!dirs.ContainsKey(fi.Directory)) {
                        dirs.Add(fi.Directory, fi.Directory);
                    }
                }

                // Delete each dir if it is empty and we can go up the chain
                foreach (DirectoryInfo di in dirs.Keys) {
                    if ((di != null) && !DeleteEmptyDirs(di, destPath, out reason))
                        return false;
                }
            } catch (Exception ex) {
                reason = ex.Message;
                return false;
            }
            reason = null;
            return true;
        }
        /// <summary>
        /// Delete all the files that were unzipped to a location
        /// </summary>
        /// <param name="zipBytes">The bytes to unzip</param>
        /// <param name="destPath">The destination path</param>
        /// <param name="reason">The reason if the operation failed; otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool DeleteAllUnzippedFiles(byte[] zipBytes, [NotNull] string destPath, [CanBeNull]out string reason) {
            if (!Load(zipBytes, out reason)) return false;
            return DeleteAllUnzippedFiles(destPath, out reason);
        }
        /// <summary>
        /// Get a collection of file names in this zip that would be unzipped
        /// </summary>
        /// <param name="destPath">The destination path</param>
        /// <param name="files">The final list of files</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool GetAllFiles([NotNull] string destPath, [NotNull] ICollection<FileInfo> files, [CanBeNull]out string reason) {
            if (!IsLoaded) {
                reason = SysRS.GZ_ZIP_NOT_LOADED_YET;
                return false;
            }
            Dictionary<FileInfo, ZipCentralHeader> fi;
            GetAllFiles(destPath, out fi);
            foreach (FileInfo FI in fi.Keys) {
                files.Add(FI);
            }

            reason = null;
            return true;
        }
        /// <summary>
        /// Get a collection of file names in this zip that would be unzipped
        /// </summary>
        /// <param name="zipBytes">The bytes to unzip</param>
        /// <param name="destPath">The destination path</param>
        /// <param name="files">The final list of files</param>
        /// <param name="reason">The reason if the operation failed, otherwise null</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool GetAllFiles(byte[] zipBytes, [NotNull] string destPath, [NotNull]ICollection<FileInfo> files, [CanBeNull]out string reason) {
            if (!Load(zipBytes, out reason)) return false;
            return GetAllFiles(destPath, files, out reason);
        }
        /// <summary>
        /// Unzip a file that's being thwarted by a central directory that isn't present
        /// </summary>
        /// <param name="sourceFilename">The filename to read from</param>
        /// <param name="destPath">The destination path to write the files to under their original names</param>
        /// <param name="reason">The reason if the operation failed</param>
        /// <returns>True if successful; false otherwise</returns>
        public bool UnzipDamagedFile([NotNull] string sourceFilename, [NotNull] string destPath, [CanBeNull] out string reason) {
            bool error;
            if (!XactZip.IsValidZip(sourceFilename, out error, out reason)) return false;
            if (Load(sourceFilename, out reason)) return UnzipAll(destPath, out reason);
            Stream readStream;
            int pos;
            int len;
            if (!GetReadStream(out readStream)) {
                reason = string.Format("Can't read from {0}", Filename);
                return false;
            }

            // Verify the destPath exists
            if (!Directory.Exists(destPath)) {
                try {
                    Directory.CreateDirectory(destPath);
                } catch (Exception ex) {
                    reason = ex.Message;
                    return false;
                }
            }

            // Read out data while checking for header
            pos = 0;
            do {
                ZipLocalHeader lh;
                if (FindLocalHeader(readStream, ref pos, out lh, out len)) {
                    string filename = Path.Combine(destPath, lh.Name);
                    if (!IsUnderPath(filename, destPath)) {
                        pos += len;
                        continue;
                    }
                    readStream.Seek(pos + len, SeekOrigin.Begin);
                    SaveLocalHeaderToFile(readStream, ref pos, lh, len, filename);
                }
            } while (pos + 30 < readStream.Length);
            return true;
        }
        /// <summary>
        /// Find the first local header in the read <see cref="Stream"/>
        /// </summary>
        /// <param name="readStream">The <see cref="Stream"/> to search in</param>
        /// <param name="pos">The absolute position to start searching</param>
        /// <param name="lh">The local header if found</param>
        /// <param name="len">The length of the header if found</param>
        /// <returns>True if the header is found; false otherwise</returns>
        private static bool FindLocalHeader(Stream readStream, ref int pos, out ZipLocalHeader lh, out int len)
        {
            while (pos + 30 < readStream.Length)
            {
                var temp = new byte[4];
                readStream.Seek(pos, SeekOrigin.Begin);
                readStream.Read(temp, 0, 4);
                if (ZipLocalHeader.IsLocalHeader(temp))
                {
                    lh = GetLocalHeader(readStream, pos, out len);
                    return true;
                }
                pos++;
            }
            lh = null;
            len = 0;
            return false;
        }
        /// <summary>
        /// Get the local header in the read <see cref="Stream"/>
        /// </summary>
        /// <param name="readStream">The <see cref="Stream"/> to read from</param>
        /// <param name="pos">The absolute position of the local header</param>
        /// <param name="len">The length of the header read</param>
        /// <returns>The local header (!null)</returns>
        private static ZipLocalHeader GetLocalHeader(Stream readStream, int pos, out int len)
        {
            var lh = new byte[30];
            readStream.Seek(pos, SeekOrigin.Begin);
            readStream.Read(lh, 0, 30);

            uint nameLength = SysConvert.ArrayTo2ByteUInt(lh, 26);
            uint extraLength = SysConvert.ArrayTo2ByteUInt(lh, 28);
            len = (int)(30 + nameLength + extraLength);

            var data = new byte[len];
            readStream.Seek(pos, SeekOrigin.Begin);
            readStream.Read(data, 0, len);
            return new ZipLocalHeader(data);
        }
        /// <summary>
        /// Save the local header contents to a file and adjust the position
        /// </summary>
        /// <param name="readStream">The <see cref="Stream"/> to read from</param>
        /// <param name="pos">The absolute position of the local header</param>
        /// <param name="lh">The local header from which to pull the contents</param>
        /// <param name="len">The length of the local header bytes read from the stream</param>
        /// <param name="fileName">The filename to which to save the contents</param>
        private static void SaveLocalHeaderToFile(Stream readStream, ref int pos, ZipLocalHeader lh, int len, string fileName)
        {
            if (!lh.IsCompressed)
            {
                if (pos + len + lh.CompressedLength < readStream.Length)
                {
                    var compressedBytes = new byte[(int)lh.CompressedLength];
                    readStream.Read(compressedBytes, 0, (int)lh.CompressedLength);
                    SysFile.WriteAllBytes(fileName, compressedBytes);
                    SysFile.SetLastWriteTime(fileName, lh.LastModified);
                }
                pos += (len + (int)lh.CompressedLength);
            }
            else
            {
                if (pos + len + lh.UncompressedLength < readStream.Length)
                {
                    using (var file = new FileStream(fileName, FileMode.Create))
                    {
                        DecompressStream(readStream, file, (int)lh.UncompressedLength);
                    }
                    SysFile.SetLastWriteTime(fileName, lh.LastModified);
                }
                pos += (len + (int)lh.UncompressedLength);
            }
        }
        /// <summary>
        /// Verify that a byte array is a valid zipped file
        /// </summary>
        /// <param name="bytes">The contents of the zipped file</param>
        /// <returns>True if the contents match a valid zip file's contents; false otherwise</returns>
        public static bool IsValidZip(byte[] bytes) {
            if ((bytes == null) || (bytes.Length < 3) || (bytes[0] != 'P') || (bytes[1] != 'K') || (bytes[2] != 3)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Verify that a <see cref="Stream"/> is a valid zipped file
        /// </summary>
        /// <param name="stream">The contents of the zipped file</param>
        /// <param name="error">True if an error occurred verifying the stream</param>
        /// <param name="reason">The reason if the verify failed</param>
        /// <returns>True if the contents match a valid zip file's contents; false otherwise</returns>
        public static bool IsValidZip(Stream stream, out bool error, [CanBeNull]out string reason) {
            error = false;
            reason = null;

            if (stream != null) {
                try {
                    stream.Seek(0, SeekOrigin.Begin);
                    var firstBytes = new byte[3];
                    stream.Read(firstBytes, 0, firstBytes.Length);
                    return IsValidZip(firstBytes);
                } catch (Exception ex) {
                    reason = ex.Message;
                    error = true;
                }
            }
            return false;
        }
        /// <summary>
        /// Verify that a file is a valid zipped file
        /// </summary>
        /// <param name="filename">The filename to verify</param>
        /// <param name="error">True if an error occurred verifying the stream</param>
        /// <param name="reason">The reason if the verify failed</param>
        /// <returns>True if the contents match a valid zip file's contents; false otherwise</returns>
        public static bool IsValidZip(string filename, out bool error, [CanBeNull]out string reason) {
            try {
                using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
                    return IsValidZip(fs, out error, out reason);
                }
            } catch (Exception ex) {
                reason = ex.Message;
                error = true;
            }
            return false;
        }

        /// <summary>
        /// Initialize the static constructor
        /// </summary>
        static XactZip() {
            _provider = new XactZipCompression();
        }

        #region Fields

        /// <summary>
        /// <see cref="ProgressHandler"/> for standard operations counting up from zero by standard steps
        /// </summary>
        public delegate void ProgressHandler(XactZip zip, int current, string currentName, int total, ref bool abort);

        private static readonly VelroFenZipCompressionStreamProvider _provider;

        // Zip Information
        private byte[] _zipData;
        private ZipDirHeader _zipDirHeader;
        private readonly List<ZipCentralHeader> _centralHeaders = new List<ZipCentralHeader>();
        private readonly List<ZipCentralHeader> _originalCentralHeaders = new List<ZipCentralHeader>();

        // Delegates
        private ProgressHandler _progressHandler;

        // Useful zip filenames
        public const string CUSTOM_IXRERIO = "CUSTOM.IXRERIO";
        public const string XACT_DOC_FILE = "XACTDOC.XML";
        public const string XACTDOC_XML_ZIP = "xactdoc.xml.zip";

        // Filter behavior
        private string _mustStartWith;
        private List<string> _mustContain;
        private List<string> _mayNotContain;

        #endregion

        #region Properties

        /// <summary>
        /// Determine if this zip is in a loaded state
        /// </summary>
        internal bool IsLoaded {
            get { return (_zipDirHeader != null) && ((_zipData != null) || (!String.IsNullOrEmpty(Filename) && File.Exists(Filename))); }
        }
        /// <summary>
        /// Determine if this zip has no entries
        /// </summary>
        public bool IsEmpty {
            get { return _centralHeaders.Count == 0; }
        }
        /// <summary>
        /// Get the number of files in this zip
        /// </summary>
        public int Count {
            get { return _centralHeaders.Count; }
        }
        /// <summary>
        /// Get the number of undeleted files in this zip
        /// </summary>
        public int UndeletedCount {
            get {
                var count = 0;
                foreach (var central in _centralHeaders) {
                    if (!central.Deleted) {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// Get the list of all central header names
        /// </summary>
        public List<string> CentralHeaderNames {
            get {
                var list = new List<string>();
                foreach (var central in _centralHeaders) {
                    list.Add(central.Name);
                }
                return list;
            }
        }
        /// <summary>
        /// The filename
        /// </summary>
        public string Filename { get; private set; }

        /// <summary>
        /// The function to call for reporting progress
        /// </summary>
        public ProgressHandler ProgressHandlerFunction {
            get { return _progressHandler; }
            set { _progressHandler = value; }
        }
        #endregion
    }
}
