/*
 * Represents one entry of a zip archive, file or folder, as a node in an in-memory tree. Folder
 * nodes hold their children in m_childs, and GetItem, ItemExists and AddItem walk this tree by
 * full path name. Entry metadata lives in a CentralHeader; setters that change it open a modify
 * session on the shared ZipHandler and mark the archive dirty. Data is read either from the
 * archive or from a temp file that holds the compressed and possibly encrypted bytes. Building a
 * new archive calls WriteLocalHeader for each entry, which writes the data and a descriptor.
 * WriteCentralHeader is then called later, using the offset that WriteLocalHeader recorded.
 */
using System;
using System.Collections;
using System.IO;

using Xceed.Compression;
using Xceed.FileSystem;
using Xceed.Utils.Streams;

namespace FenraTor
{
    internal sealed class ZipItemHandler
    {
        #region Fields static/private

        ///<summary>See the IsFolder property for a description of this field.</summary>
        private bool m_folderPersistent      = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a central header that already exists, such as one parsed from the archive, and
        /// keeps FolderPersistent at its default of true.
        /// </summary>
        public ZipItemHandler(
            ZipHandler zipHandler,
            CentralHeader centralHeader,
            bool exists
            )
        {
            if (zipHandler == null)
                throw new ArgumentNullException("zipHandler");
            if (centralHeader == null)
                throw new ArgumentNullException("centralHeader");

            m_zipHandler    = zipHandler;
            m_centralHeader = centralHeader;
            m_exists = exists;
        }

        /// <summary>
        /// Builds a fresh central header from the name. The persistent flag is applied only when
        /// the name ends with the directory separator, so file entries always keep the default of
        /// true.
        /// </summary>
        public ZipItemHandler(
            ZipHandler zipHandler,
            string fullName,
            bool exists,
            bool persistent
            )
        {
            if (zipHandler == null)
                throw new ArgumentNullException("zipHandler");
            if (fullName == null)
                throw new ArgumentNullException("fullName");

            m_zipHandler = zipHandler;
            m_centralHeader = (new CentralHeader(fullName));

            m_exists = exists;

            if (fullName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                this.FolderPersistent = persistent;
        }

        #endregion

        #region Functions/Procedures public

        /// <summary>
        /// Materializes the item in the tree. The date check treats 1980-01-01 as never having been
        /// set, and replaces it with the current time. Only files get a temp file to receive data.
        /// The item is linked into its parent's child list only when the parent already exists;
        /// otherwise it is marked as existing but stays unreachable from the root.
        /// </summary>
        public void Create()
        {
            // Set the date if it is not set.
            DateTime now = DateTime.Now;
            DateTime defaultZipDate = new DateTime(1980, 1, 1);

            if ( this.LastModifiedDateTime == defaultZipDate )
            {
                this.LastModifiedDateTime = now;
            }


            // Only files need a temp folder.
            if ((m_tempFile == null) && (!IsFolder))
                m_tempFile = m_zipHandler.TempFolder.CreateTempFile();

            #region Mark that the item exists

            if (IsFolder)
                this.FolderPersistent = true;
            m_zipHandler.Dirty = Dirtiness.Dirty;
            m_exists = true;

            // Add this handler in its parent folder collection.
            ZipItemHandler parent = m_zipHandler.GetParent(this.FullName);

            // Make sure is exists.
            if (parent.Exists)
                parent.m_childs.Add(this);

            #endregion
        }

        /// <summary>
        /// Errors while deleting the temp file are swallowed, so the tree update below always runs.
        /// The entry is unlinked from its parent by name, not by reference, so a different handler
        /// object with the same FullName is the one removed.
        /// </summary>
        public void Delete()
        {
            // We delete the file in the temporary folder
            // (if the file is a folder, no tempfile is created)
            try
            {
                if (m_tempFile != null)
                {
                    m_tempFile.Delete();
                    m_tempFile = null;
                }
            }
            catch
            {
            }

            #region Mark that the item doesn't exists

            // We need to remove only if the item exists.
            m_zipHandler.Dirty = Dirtiness.Dirty;
            m_exists = false;

            // We get the parent
            ZipItemHandler parent = m_zipHandler.GetParent(this.FullName);

            // If it doesn't exist, all the childs are already removed..
            if (parent.Exists)
            {
                foreach (ZipItemHandler item in parent.m_childs)
                {
                    // The break right after Remove is required, because an ArrayList enumerator
                    // throws InvalidOperationException when its list changes under it.
                    if (item.FullName == this.FullName)
                    {
                        parent.m_childs.Remove(item);
                        break;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Checks only the year, so the accepted range is 1980-01-01 through 2107-12-31. For
        /// example, 1979-12-31 throws, while DateTime.MinValue is let through as a "no date" value.
        /// The method uses no instance state.
        /// </summary>
        public void EnsureDateIsValid(DateTime dateTime)
        {
            if ((dateTime.Year < 1980) ||
                (dateTime.Year > 2107))
            {
                if (dateTime != DateTime.MinValue)
                    throw new ArgumentException("The date must be between 1980 and 2107.");
            }
        }

        /// <summary>
        /// Searches recursively by full path. A name that matches a child is returned directly.
        /// Otherwise the search descends into the one folder whose FullName is a prefix of the
        /// name. Folder names end with the separator, so "\a\" is not a prefix of "\ab\x". When
        /// nothing matches, the method returns a new handler that does not exist and is not
        /// attached to the tree, rather than null.
        /// </summary>
        public ZipItemHandler GetItem(string name)
        {
            if (name == Path.DirectorySeparatorChar.ToString())
                return this.Root;

            foreach (ZipItemHandler item in m_childs)
            {
                if (item.FullName == name)
                    return item;

                if ((item.IsFolder) && (name.StartsWith(item.FullName)))
                    return item.GetItem(name);
            }

            return new ZipItemHandler(m_zipHandler, name, false, true);
        }

        /// <summary>
        /// Mirrors GetItem and returns a bool. A prefix match on a folder returns that folder's
        /// answer without checking later siblings, because at most one folder can be a prefix of
        /// the name.
        /// </summary>
        public bool ItemExists(string name)
        {
            if (name == Path.DirectorySeparatorChar.ToString())
                return true;

            foreach (ZipItemHandler item in m_childs)
            {
                if (item.FullName == name)
                    return true;

                if ((item.IsFolder) && (name.StartsWith(item.FullName)))
                    return item.ItemExists(name);
            }

            return false;
        }

        /// <summary>
        /// The name is relative to this folder and starts with a separator. Each recursion strips
        /// that separator and handles the first segment of the name. Example with this.FullName "\"
        /// and name "\a\b.txt": name becomes "a\b.txt" and the separator is at index 1, which is
        /// not the last character. The folder name becomes "\" + "a\" = "\a\", which is created as
        /// an existing, non-persistent folder if it is missing. The call then recurses with
        /// "\b.txt", and that level adds the file as a direct child.
        /// </summary>
        public void AddItem(string name, ZipItemHandler itemToAdd)
        {
            // We don't add the '\' because the name starts
            // witht the name of a drive (like 'c:').
            name = name.Substring(1);

            int endOfFirstFolderPos = name.IndexOf(Path.DirectorySeparatorChar.ToString());

            // We just need to add the file (no folder in the path).
            if (endOfFirstFolderPos == -1)
            {
                // Must not happen.
                if (this.ItemExists(itemToAdd.FullName))
                    throw new FileSystemInternalException();

                m_childs.Add(itemToAdd);
            }
            else
            {
                // If the folder exists, we should 
                // just change it's attribute
                if (endOfFirstFolderPos == (name.Length - 1))
                {
                    if (this.ItemExists(itemToAdd.FullName))
                    {
                        ZipItemHandler oldItem = this.GetItem(itemToAdd.FullName);

                        if (oldItem.FolderPersistent && itemToAdd.FolderPersistent)
                        {
                            throw new FileSystemInternalException();
                        }

                        // Move all the childs of the old item, into the new ZipItemHandler
                        foreach (ZipItemHandler item in oldItem.m_childs)
                        {
                            itemToAdd.m_childs.Add(item);
                        }

                        // Remove the item.
                        m_childs.Remove(oldItem);
                    }

                    m_childs.Add(itemToAdd);
                }
                else
                {
                    // We get the full name of the first folder in the path.
                    string folderName = this.FullName + name.Substring(0, endOfFirstFolderPos + 1);

                    ZipItemHandler folderHandler = null;

                    // The folderHandler should contain another file or a folder.
                    if (!ItemExists(folderName))
                    {
                        folderHandler = new ZipItemHandler(m_zipHandler, folderName, true, false /* the folder is not persistent.*/);
                        m_childs.Add(folderHandler);
                    }
                    else
                        folderHandler = this.GetItem(folderName);

                    folderHandler.AddItem(name.Substring(endOfFirstFolderPos), itemToAdd);
                }
            }
        }

        /// <summary>
        /// Clears m_valid on this item and, for folders, on the whole subtree under it. Nothing in
        /// this class sets m_valid back to true.
        /// </summary>
        public void Invalidate()
        {
            m_valid = false;

            if (this.IsFolder)
            {
                foreach (ZipItemHandler item in m_childs)
                {
                    item.Invalidate();
                }
            }
        }

        #endregion

        #region Properties Public

        public bool IsFolder
        {
            get
            {
                return m_centralHeader.IsFolder;
            }
        }

        /// <summary>
        /// Rejects any value whose Directory flag disagrees with IsFolder, so a file cannot be
        /// turned into a folder or the reverse. The other metadata setters below follow the same
        /// pattern. When the value changes, the change is wrapped in AddRefModify and
        /// ReleaseModify; the finally block keeps those calls balanced even if the header
        /// assignment throws. A folder that is touched explicitly becomes persistent. The archive
        /// is flagged dirty only when the item exists.
        /// </summary>
        public System.IO.FileAttributes FileAttributes
        {
            get
            {
                return m_centralHeader.FileAttributes;
            }
            set
            {
                if (((value & System.IO.FileAttributes.Directory) == 0) && (this.IsFolder))
                    throw new ArgumentException("A folder can't be turned into a file.");

                if (((value & System.IO.FileAttributes.Directory) != 0) && (!this.IsFolder))
                    throw new ArgumentException("A file can't be turn into a folder.");

                if (m_centralHeader.FileAttributes != value)
                {
                    FileSystemEvents events = new FileSystemEvents();
                    FileSystemEventsSession session = events.CreateSession(this, null);

                    m_zipHandler.AddRefModify(session);

                    try
                    {
                        m_centralHeader.FileAttributes = value;

                        if (this.IsFolder)
                            this.FolderPersistent = true;

                        if (this.Exists)
                            m_zipHandler.Dirty = Dirtiness.Dirty;
                    }
                    finally
                    {
                        m_zipHandler.ReleaseModify(session);
                    }
                }
            }
        }

        public DateTime CreationDateTime
        {
            get
            {
                return m_centralHeader.CreationDateTime;
            }
            set
            {
                if (m_centralHeader.CreationDateTime != value)
                {
                    FileSystemEvents events = new FileSystemEvents();
                    FileSystemEventsSession session = events.CreateSession(this, null);

                    m_zipHandler.AddRefModify(session);

                    try
                    {
                        m_centralHeader.CreationDateTime = value;

                        if (this.IsFolder)
                            this.FolderPersistent = true;

                        if (this.Exists)
                            m_zipHandler.Dirty = Dirtiness.Dirty;
                    }
                    finally
                    {
                        m_zipHandler.ReleaseModify(session);
                    }
                }
            }
        }

        public DateTime LastModifiedDateTime
        {
            get
            {
                return m_centralHeader.LastModifiedDateTime;
            }
            // For an encrypted file with a descriptor header, the setter returns silently instead
            // of throwing. OpenRead derives the decryption seed from the header's original
            // last-modified time in exactly this case.
            set
            {
                // In an encrypted file with a descriptor header, we cannot modify
                // the last modified date.
                if (!this.IsFolder && Encrypted && m_centralHeader.HasDescriptorHeader)
                    return;

                if (m_centralHeader.LastModifiedDateTime != value)
                {
                    FileSystemEvents events = new FileSystemEvents();
                    FileSystemEventsSession session = events.CreateSession(this, null);

                    m_zipHandler.AddRefModify(session);

                    try
                    {
                        m_centralHeader.LastModifiedDateTime = value;

                        if (this.IsFolder)
                            this.FolderPersistent = true;

                        if (this.Exists)
                            m_zipHandler.Dirty = Dirtiness.Dirty;
                    }
                    finally
                    {
                        m_zipHandler.ReleaseModify(session);
                    }
                }
            }
        }

        public DateTime LastAccessDateTime
        {
            get
            {
                return m_centralHeader.LastAccessDateTime;
            }
            set
            {
                if (m_centralHeader.LastAccessDateTime != value)
                {
                    FileSystemEvents events = new FileSystemEvents();
                    FileSystemEventsSession session = events.CreateSession(this, null);

                    m_zipHandler.AddRefModify(session);

                    try
                    {
                        m_centralHeader.LastAccessDateTime = value;

                        if (this.IsFolder)
                            this.FolderPersistent = true;

                        if (this.Exists)
                            m_zipHandler.Dirty = Dirtiness.Dirty;
                    }
                    finally
                    {
                        m_zipHandler.ReleaseModify(session);
                    }
                }
            }
        }

        public bool Exists
        {
            get
            {
                return m_exists;
            }
            set
            {
                m_exists = value;
            }
        }

        public CompressionLevel CompressionLevel
        {
            get
            {
                return m_centralHeader.CompressionLevel;
            }
            // Unlike the other setters, this one and the Crc32, size and Encrypted setters below
            // write straight to the header. They open no modify session and do not mark the
            // archive dirty.
            set
            {
                m_centralHeader.CompressionLevel = value;
            }
        }

        public CompressionMethod CompressionMethod
        {
            get
            {
                return m_centralHeader.CompressionMethod;
            }
            set
            {
                // The Deflate64 license is checked here and again in the private OpenWrite, before
                // any header field changes.
                if( value == CompressionMethod.Deflated64 )
                {
                    Licenser.CheckDeflate64License();
                }

                m_centralHeader.CompressionMethod = value;
            }
        }

        public uint Crc32
        {
            get
            {
                return m_centralHeader.Crc32;
            }
            set
            {
                m_centralHeader.Crc32 = value;
            }
        }

        public uint CompressedSize
        {
            get
            {
                return m_centralHeader.CompressedSize;
            }
            set
            {
                m_centralHeader.CompressedSize = value;
            }
        }

        public uint UncompressedSize
        {
            get
            {
                return m_centralHeader.UncompressedSize;
            }
            set
            {
                m_centralHeader.UncompressedSize = value;
            }
        }

        public string FileComment
        {
            get
            {
                return m_centralHeader.FileComment;
            }
            set
            {
                if (m_centralHeader.FileComment != value)
                {
                    FileSystemEvents events = new FileSystemEvents();
                    FileSystemEventsSession session = events.CreateSession(this, null);

                    m_zipHandler.AddRefModify(session);

                    try
                    {
                        m_centralHeader.FileComment = value;

                        if (this.IsFolder)
                            this.FolderPersistent = true;

                        if (this.Exists)
                            m_zipHandler.Dirty = Dirtiness.Dirty;
                    }
                    finally
                    {
                        m_zipHandler.ReleaseModify(session);
                    }
                }
            }
        }

        public bool Encrypted
        {
            get
            {
                return m_centralHeader.Encrypted;
            }
            set
            {
                m_centralHeader.Encrypted = value;
            }
        }

        public ZipItemHandler Root
        {
            get
            {
                return m_zipHandler.Root;
            }
        }

        /// <summary>
        /// Holds only direct children. Descendants deeper down are reached through the nested
        /// folder handlers, as GetItem and AddItem do.
        /// </summary>
        public System.Collections.ArrayList m_childs = new System.Collections.ArrayList();

        public string FullName
        {
            get
            {
                return (m_centralHeader.FileName);
            }

            set
            {
                // Renaming checks the whole archive for a clash first, then renames children
                // before this header changes. Each child's relative part is cut using the old
                // this.FullName. Example: renaming folder "\a\" to "\b\" turns child "\a\x.txt"
                // into "x.txt" plus "\b\", giving "\b\x.txt". Each child rename recurses through
                // this same setter, so grandchildren are renamed too.
                if (value != m_centralHeader.FileName)
                {
                    FileSystemEvents events = new FileSystemEvents();
                    FileSystemEventsSession session = events.CreateSession(this, null);

                    m_zipHandler.AddRefModify(session);

                    try
                    {
                        if (m_zipHandler.ItemExists(value))
                            throw new ItemAlreadyExistsException(null);

                        // Update childs
                        if (this.IsFolder)
                        {
                            foreach (ZipItemHandler handler in this.ChildItems)
                            {
                                string relativePath = handler.FullName.Substring(this.FullName.Length);

                                handler.FullName = value + relativePath;
                            }
                        }

                        m_centralHeader.FileName = value;

                        if (this.IsFolder)
                            this.FolderPersistent = true;

                        if (this.Exists)
                            m_zipHandler.Dirty = Dirtiness.Dirty;
                    }
                    finally
                    {
                        m_zipHandler.ReleaseModify(session);
                    }
                }
            }
        }

        public ZipHandler ZipHandler
        {
            get
            {
                return m_zipHandler;
            }
        }

        public bool FolderPersistent
        {
            get
            {
                return m_folderPersistent;
            }

            set
            {
                m_folderPersistent = value;
            }
        }

        public bool Valid
        {
            get
            {
                return m_valid;
            }
        }

        /// <summary>
        /// Returns a new array each call, so callers such as the FullName setter can loop over it
        /// while m_childs is changing.
        /// </summary>
        public ZipItemHandler[] ChildItems
        {
            get
            {
                return (ZipItemHandler[])m_childs.ToArray(typeof(ZipItemHandler));
            }
        }

        public ushort DiskNumber
        {
            get
            {
                return m_centralHeader.LocalHeaderDisk;
            }
        }

        public bool UsesTempFile
        {
            get
            {
                return (m_tempFile != null);
            }
        }

        #endregion

        #region Functions/Procedures private

        /// <summary>
        /// Shared archive handler. It supplies disk changes, the raw archive stream, the temp
        /// folder and the reference counts.
        /// </summary>
        private ZipHandler m_zipHandler                            = null;
        /// <summary>
        /// When set, it holds this entry's compressed, possibly encrypted, bytes. OpenRawRead reads
        /// these bytes instead of the archive. WriteLocalHeader deletes the file after the bytes
        /// are copied into the new archive.
        /// </summary>
        private AbstractFile m_tempFile                            = null;
        private CentralHeader m_centralHeader                      = null;
        /// <summary>
        /// Counts readers that are currently open. Each reader is matched by a decrement in
        /// OnClosingReadingStreamEvent.
        /// </summary>
        private int m_openReadRefCount                             = 0;
        /// <summary>
        /// Set from the share mode of the most recent OpenRead. It is reset to true whenever any
        /// reader closes.
        /// </summary>
        private bool m_isFileShareRead                             = true;
        /// <summary>
        /// True from the start of OpenWrite until its stream closes. While it is true, readers and
        /// a second writer are refused.
        /// </summary>
        private bool m_isOpenWrite                                 = false;
        private bool m_exists                                      = false;
        private bool m_valid = true;

        /// <summary>
        /// Returns the stored bytes with no decryption or decompression. Without a temp file, it
        /// switches to the disk holding the local header if needed, seeks to that header and checks
        /// its 4-byte signature. It then parses the header, so the stream is left positioned at the
        /// entry data. IO failures of either kind are rewrapped as ZipIOException.
        /// </summary>
        private Stream OpenRawRead(FileSystemEventsSession session)
        {
            try
            {
                Stream stream = null;
                
                if (m_tempFile == null)
                {
                    // We move to the disk that contain this file.
                    if (m_zipHandler.CurrentDiskNumber != m_centralHeader.LocalHeaderDisk)
                        m_zipHandler.ChangeDisk(session as ZipEventsSession, m_centralHeader.LocalHeaderDisk, DiskRequiredReason.Reading);

                    ZipStream zipStream = m_zipHandler.OpenRead(session);

                    try
                    {
                        // We go at the begining of the local
                        // header (to skip it.)
                        zipStream.Seek(m_centralHeader.LocalHeaderOffset, SeekOrigin.Begin);

                        byte[] signature = new byte[4];

                        // this code assumes the stream won't read less than 4 bytes when is can read more!!!
                        zipStream.Read(signature, 0, signature.Length);

                        // Ok, we have the right signature, we can continue.
                        if (BitConverter.ToInt32(signature, 0) != 0x04034b50)
                            throw new InvalidZipStructureException("Could not find a local header where one was expected in the zip file.", m_zipHandler.LastZipFile);
                        

                        BinaryReader reader = new BinaryReader(new TransientStream(zipStream));

                        try
                        {
                            LocalHeader localHeader = new LocalHeader(reader);

                            // If we have modifications made to the zip file, we need to check if the data didn't changed,
                            // since they are many situations where the central header and the local header are not the same.
                            if ((ushort)m_zipHandler.Dirty == 0)
                            {
                                if (!m_centralHeader.IsSameAsLocalHeader(localHeader))
                                    session.OnException(new InvalidZipStructureException("The information contained in the local header does not match the information of the central header.", m_zipHandler.LastZipFile));
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }

                        // The lock is given the compressed size, the number of raw data bytes that
                        // follow the local header.
                        zipStream.Lock(CompressedSize);

                        stream = zipStream;
                    }
                    catch
                    {
                        // Closing the archive stream on any failure means the caller never
                        // receives a half-prepared stream.
                        zipStream.Close();
                        throw;
                    }
                }
                else
                    stream = m_tempFile.OpenRead();

                return stream;
            }
            catch (FileSystemIOException ex)
            {
                throw new ZipIOException(m_zipHandler.LastZipFile, ex);
            }
            catch (IOException ex)
            {
                throw new ZipIOException(m_zipHandler.LastZipFile, ex);
            }
        }

        /// <summary>
        /// Builds a read pipeline from the inside out: raw bytes, then a NotifyStream that tracks
        /// closing, then optional decryption, then decompression, then CRC-32 checking. A read on
        /// the returned stream pulls through these layers in reverse order. The AddRef on the zip
        /// handler is undone on failure, or by OnClosingReadingStreamEvent when the stream is
        /// closed.
        /// </summary>
        public Stream OpenRead(FileSystemEventsSession session, FileShare share, string decryptionPassword)
        {
            if (!m_exists)
                throw new ItemDoesNotExistException(null);

            try
            {
                if (m_isOpenWrite)
                    throw new FileSystemIOException("The file is currently opened for writing.", null, null);

                // Handle share locking behaviors.
                if (m_openReadRefCount != 0)
                {
                    if (!m_isFileShareRead)
                        throw new FileSystemIOException("The file is already opened for reading, and FileShare.Read is denied.", null, null);

                    if (share == FileShare.None)
                        throw new FileSystemIOException("The file is currently opened for reading.", null, null);
                }

                Stream stream = null;

                // Add a refCount to the ZipHanler, to prevent him to close while we are using it.
                m_zipHandler.AddRef(session);

                try
                {
                    // Get the raw data stream.;
                    stream = OpenRawRead(session);

                    try
                    {
                        // Increment open reading reference count.
                        ++m_openReadRefCount;

                        // Store whether file shared ("reading") is allowed.
                        m_isFileShareRead = (share & FileShare.Read) != 0;

                        NotifyStream nfStream = new NotifyStream(stream, m_centralHeader);
                        nfStream.ClosingStream += OnClosingReadingStreamEvent;

                        stream = nfStream;
                    }
                    catch
                    {
                        stream.Close();
                        throw;
                    }
                }
                catch
                {
                    m_zipHandler.Release(session);
                    throw;
                }

                try
                {
                    if (this.Encrypted)
                    {
                        // An empty password is rejected with an exception before any stream is
                        // built around the data.
                        if (decryptionPassword.Length == 0)
                            throw new InvalidDecryptionPasswordException("The decryption password is empty.", m_zipHandler.LastZipFile);

                        long crypVal;

                        // The decryption seed depends on the descriptor flag. With a descriptor,
                        // the seed is the original last-modified time. Without one, it is the
                        // CRC's upper 16 bits, for example 0xABCD1234 >> 16 = 0xABCD.
                        if (m_centralHeader.HasDescriptorHeader == true)
                            crypVal = m_centralHeader.OriginalLastModifiedTime;
                        else
                            crypVal = this.Crc32 >> 16;

                        stream = new ZCryptStream(stream, decryptionPassword, crypVal, false);
                    }

                    // Lets wrap our stream in a decompressing stream.
                    try
                    {
                        stream = new CompressedStream(stream, this.CompressionMethod, this.CompressionLevel);
                    }
                    catch (ArgumentException ex)
                    {
                        throw new InvalidZipStructureException("The file is compressed with an unknown compression method.",
                                                            m_zipHandler.LastZipFile,
                                                            ex);
                    }

                    // Lets wrap our stream with a crc32 checking stream.
                    return new ChecksumStream(stream, ChecksumType.CRC32, (int)this.Crc32);
                }
                catch
                {
                    stream.Close();
                    throw;
                }
            }
            catch (CompressionException ex)
            {
                throw new ZipIOException("An exception occurred in the compression engine.", m_zipHandler.LastZipFile, ex);
            }
            catch (IOException ex)
            {
                throw new ZipIOException(null, ex);
            }
        }

        /// <summary>
        /// Data written by the caller passes through a NotifyStream that updates the CRC and
        /// uncompressed size from the plain bytes. It is then compressed, encrypted if a password
        /// is given, and stored in the temp file. The AddRefModify here is released in
        /// OnClosingWritingStreamEvent on close, or in the inner catch if building the streams
        /// fails.
        /// </summary>
        public Stream OpenWrite(FileShare share, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword)
        {
            if (this.IsFolder)
                throw new FileSystemInternalException("An unexpected attempt was made to open a folder for writing.", m_zipHandler.LastZipFile);

            if (!m_exists)
                throw new ItemDoesNotExistException(null);

            if (m_isOpenWrite)
                throw new FileSystemIOException("The file is currently opened for writing.", null, null);

            if (m_openReadRefCount > 0)
                throw new FileSystemIOException("The file is currently opened for reading.", null, null);

            Stream stream = null;
            NotifyStream nfStream = null;
            // Records a temp file only when this call creates one, so cleanup on failure deletes
            // only that file and leaves an existing temp file alone.
            AbstractFile tempFile = null;

            try
            {
                m_isOpenWrite = true;

                // Create a temporary file
                if (m_tempFile == null)
                    m_tempFile = tempFile = m_zipHandler.TempFolder.CreateTempFile();

                // We need to specifiy that the zip was modify, because we just set the OpenWrite flag
                // (so the Dirty value didn't changed).
                FileSystemEvents events = new FileSystemEvents();
                FileSystemEventsSession session = events.CreateSession(this, null);
                m_zipHandler.AddRefModify(session);

                try
                {
                    // Open the Stream to write the data in the temp file.
                    stream = m_tempFile.OpenWrite(true,
                                                  share);

                    // Wrap the stream with the compressed stream, then with our NotifyStream object
                    // to be able to catch the stream close event.
                    nfStream = new NotifyStream(this.OpenWrite(stream,
                                                               compressionMethod,
                                                               compressionLevel,
                                                               encryptionPassword),
                                                m_centralHeader);
                    nfStream.WritingToStream += new WritingToStreamEventHandler(this.OnWritingToStreamEvent);
                    nfStream.ClosingStream += this.OnClosingWritingStreamEvent;
                }
                catch
                {
                    m_zipHandler.ReleaseModify(session);
                    throw;
                }

                // Reset the uncompressed size
                m_centralHeader.UncompressedSize = 0;
                // Reset the compressed size
                m_centralHeader.CompressedSize = 0;
                // Reset the crc
                m_centralHeader.Crc32 = 0;
                //Set the compression information
                m_centralHeader.CompressionMethod = compressionMethod;
                m_centralHeader.CompressionLevel = compressionLevel;
                //Set the Encryption Information.
                m_centralHeader.Encrypted = (encryptionPassword.Length > 0);
                m_centralHeader.HasDescriptorHeader = true;
            }
            catch (Exception ex)
            {
                m_isOpenWrite = false;
                if (nfStream != null)
                    nfStream.Close();
                if (stream != null)
                    stream.Close();
                if( tempFile != null )
                {
                    try
                    {
                        tempFile.Delete();
                    }
                    catch
                    {
                    }

                    m_tempFile = null;
                }

                if ((ex is FileSystemIOException) || (ex is IOException))
                    throw new ZipIOException(m_zipHandler.LastZipFile, ex);
                else
                    throw;
            }

            return nfStream;
        }

        /// <summary>
        /// Layers the streams so that compression wraps encryption, which means data is compressed
        /// first and then encrypted. The encryption seed is the header's LastModifiedTime. On
        /// failure, the outermost stream built so far is closed.
        /// </summary>
        private Stream OpenWrite(Stream stream, CompressionMethod compressionMethod, CompressionLevel compressionLevel, string encryptionPassword)
        {
            if (!m_exists)
                throw new ItemDoesNotExistException(null);

            if( compressionMethod == CompressionMethod.Deflated64 )
            {
                Licenser.CheckDeflate64License();
            }

            CompressedStream compressedStream = null;
            ZCryptStream cryptStream = null;

            try
            {
                if (encryptionPassword.Length > 0)
                {
                    cryptStream = new ZCryptStream(stream,
                                                   encryptionPassword,
                                                   m_centralHeader.LastModifiedTime,
                                                   true);

                    compressedStream = new CompressedStream(cryptStream, compressionMethod, compressionLevel);
                }
                else
                    compressedStream = new CompressedStream(stream, compressionMethod, compressionLevel);
            }
            catch (Exception ex)
            {
                if (compressedStream != null)
                    compressedStream.Close();
                else if (stream != null)
                    stream.Close();
                if (ex is CompressionException)
                    throw new ZipIOException("An exception occurred in the compression engine.", m_zipHandler.LastZipFile, ex);
                else
                    throw;
            }

            return compressedStream;
        }

        /// <summary>
        /// Copies the entry's raw stored bytes from the archive into a new temp file. Later reads
        /// and writes then use the temp file. It does nothing if a temp file already exists, and it
        /// throws an exception for folders.
        /// </summary>
        public void MoveFromZipToTemp(FileSystemEventsSession session)
        {
            if (this.IsFolder)
                throw new FileSystemInternalException("Cannot move a folder's data to temp storage.");

            if (m_tempFile == null)
            {
                AbstractFile tempFile = m_zipHandler.TempFolder.CreateTempFile();
                ZipEventsSession zipSession = session as ZipEventsSession;

                if( zipSession != null )
                {
                    zipSession.InitializeCurrentTotalBytes(this.CompressedSize);
                }

                try
                {
                    using( Stream rawRead = OpenRawRead(session) )
                    {
                        using( Stream nf = tempFile.OpenWrite(session.Events, session.UserData, true) )
                        {
                            byte [] buffer           = new byte[8192];
                            int readValue            = 0;
                            int proceededBytes       = 0;

                            // Progress lags one chunk behind: each chunk is reported at the start
                            // of the next loop. For 20000 bytes, reads return 8192, 8192 and 3616;
                            // progress is reported as 8192 and 8192, and then completion is
                            // signalled.
                            while( (readValue = rawRead.Read(buffer, 0, buffer.Length)) > 0 )
                            {
                                // notify the handler that previous bytes were written
                                if( zipSession != null )
                                {
                                    if( proceededBytes > 0 )
                                    {
                                        zipSession.OnGatheringZipContentByteProgression(proceededBytes);
                                    }
                                }

                                // remember how much bytes we will write now
                                proceededBytes = readValue;

                                nf.Write(buffer, 0, readValue);
                            }
                        }
                    }

                    if( zipSession != null )
                    {
                        zipSession.OnGatheringZipContentByteCompletion();
                    }

                    // The temp file is attached only after a full copy. On failure it is deleted
                    // and m_tempFile stays null.
                    m_tempFile = tempFile;
                }
                catch
                {
                    tempFile.Delete();
                    throw;
                }
            }
        }

        #region Public writing in a ZipStream

        /// <summary>
        /// Appends this entry's central header and updates the running totals in the end header.
        /// The first entry written also sets the directory offset and disk number. The checked
        /// casts throw OverflowException once the size passes uint.MaxValue or the count passes
        /// 65535.
        /// </summary>
        public void WriteCentralHeader(ZipStream stream, EndHeader endHeader)
        {
            if( stream == null )
                throw new ArgumentNullException("stream");
            if (endHeader == null)
                throw new ArgumentNullException("endHeader");

            // Write the central header and get its length.
            int headerLength;
            long offset = m_centralHeader.WriteToStream(stream, out headerLength);
            int diskNumber = m_zipHandler.CurrentDiskNumber;

            // If this is the first header, we store some information (this is only done once).
            if (endHeader.CentralHeadersTotal == 0)
            {
                endHeader.CentralDirectoryOffset = checked((uint)offset);
                endHeader.CentralDiskNumber = checked((ushort)m_zipHandler.CurrentDiskNumber);
            }
            else
            {
                if (m_zipHandler.CurrentDiskNumber != diskNumber)
                    endHeader.CentralHeadersCurrentDisk = 0;
            }

            // Update the information in the EndHeader.
            endHeader.CentralDirectorySize = checked(endHeader.CentralDirectorySize + (uint)headerLength);
            endHeader.CentralHeadersCurrentDisk = checked((ushort)(endHeader.CentralHeadersCurrentDisk + 1));
            endHeader.CentralHeadersTotal = checked((ushort)(endHeader.CentralHeadersTotal + 1));
        }

        /// <summary>
        /// The offset and disk are recorded here, so WriteCentralHeader must run after this for the
        /// same entry. The finally block removes the temp file whether or not the write succeeds,
        /// and it ignores errors from that delete.
        /// </summary>
        public void WriteLocalHeader(FileSystemEventsSession session, ZipStream stream)
        {
            if( stream == null )
                throw new ArgumentNullException("stream");

            try
            {
                // We don't write the descriptor header for folders.
                if (this.IsFolder)
                    m_centralHeader.HasDescriptorHeader = false;

                LocalHeader localHeader = new LocalHeader(m_centralHeader);

                long offset = localHeader.WriteToStream(stream);

                m_centralHeader.LocalHeaderOffset = checked((uint)offset);
                m_centralHeader.LocalHeaderDisk = checked((ushort)m_zipHandler.CurrentDiskNumber);

                // We don't write the folder's data
                if (!this.IsFolder)
                {
                    // Write the file's data
                    WriteData(session, stream);

                    // Write Descriptor header
                    WriteDescriptorHeader(stream);
                }
            }
            catch (FileSystemIOException ex)
            {
                throw new ZipIOException(m_zipHandler.LastZipFile, ex);
            }
            catch (IOException ex)
            {
                throw new ZipIOException(m_zipHandler.LastZipFile, ex);
            }
            finally
            {
                try
                {
                    // Remove the tempFile if one was created for this file.
                    if (m_tempFile != null)
                    {
                        m_tempFile.Delete();
                        m_tempFile = null;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies the raw stored bytes unchanged into the output through a TransientStream. The
        /// progress total is the temp file size when data is pending there, and the entry's
        /// compressed size otherwise. This method signals completion only on failure. Both streams
        /// are closed in finally.
        /// </summary>
        public void WriteData(FileSystemEventsSession session, Stream stream)
        {
            Stream sourceStream = null;
            TransientStream transientStream = null;
            Stream destinationStream = null;
            ZipEventsSession zipSession = session as ZipEventsSession;

            try
            {
                byte[] buffer = new byte[8192];
                int readValue = 0;

                sourceStream = OpenRawRead(session);
                transientStream = new TransientStream(stream);
                destinationStream = transientStream;

                if (m_tempFile != null)
                {
                    if (zipSession != null)
                        zipSession.InitializeCurrentTotalBytes(m_tempFile.Size);
                }
                else
                {
                    if (zipSession != null)
                    {
                        zipSession.InitializeCurrentTotalBytes(this.CompressedSize);
                    }
                }

                try
                {
                    if (zipSession != null)
                        zipSession.OnBuildingZipByteProgression(0);

                    while ((readValue = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        destinationStream.Write(buffer, 0, readValue);

                        if (zipSession != null)
                            zipSession.OnBuildingZipByteProgression(readValue);
                    }
                }
                catch
                {
                    if (zipSession != null)
                        zipSession.OnBuildingZipByteCompletion();
                    throw;
                }
            }
            finally
            {
                if (sourceStream != null)
                    sourceStream.Close();

                if (destinationStream != null)
                    destinationStream.Close();
            }
        }

        /// <summary>
        /// Chooses between two ways of giving the final sizes. If the output can seek, the entry is
        /// not encrypted, and it is still on the same disk, the local header is rewritten in place
        /// and the descriptor flag is cleared. Otherwise a separate descriptor is written.
        /// Encrypted entries keep the descriptor because OpenRead selects its decryption seed from
        /// that flag, and OpenWrite encrypted the data with a time-based seed.
        /// </summary>
        public void WriteDescriptorHeader(ZipStream stream)
        {
            if (!m_centralHeader.HasDescriptorHeader ||
                ((stream.CanSeek) &&
                 (!Encrypted) &&
                 (m_zipHandler.CurrentDiskNumber == m_centralHeader.LocalHeaderDisk)))
            {
                if (m_centralHeader.HasDescriptorHeader == true)
                {
                    m_centralHeader.HasDescriptorHeader = false;

                    // Rewrite the local header with
                    // the right size information.
                    LocalHeader localHeader = new LocalHeader(m_centralHeader);

                    // The current position is saved so that later writes continue after the data,
                    // not after the rewritten header.
                    long uiCurrentPos = stream.Position;

                    // Go back before the last header.
                    stream.Seek((long)m_centralHeader.LocalHeaderOffset, SeekOrigin.Begin);

                    localHeader.WriteToStream(stream);

                    // Restore the initial position;
                    stream.Seek(uiCurrentPos, SeekOrigin.Begin);
                }
            }
            else
            {
                // Write a descriptor header.
                m_centralHeader.HasDescriptorHeader = true;

                DescriptorHeader desHeader = new DescriptorHeader(
                    m_centralHeader.Crc32,
                    m_centralHeader.CompressedSize,
                    m_centralHeader.UncompressedSize);

                desHeader.WriteToStream(stream);
            }
        }

        #endregion

        private void OnReadingFromStreamEvent(object sender, DataNotifyStreamArgs args)
        {
        }

        /// <summary>
        /// Its UserData is the central header passed to the NotifyStream in OpenWrite. The CRC is
        /// chained across calls, and the checked addition throws once the uncompressed size passes
        /// uint.MaxValue.
        /// </summary>
        private void OnWritingToStreamEvent(object sender, DataNotifyStreamArgs args)
        {
            CentralHeader centralHeader = (CentralHeader)args.UserData;

            // Update CRC32
            centralHeader.Crc32 = ChecksumStream.CalculateCrc32(args.Buffer,
                                                                          args.Offset,
                                                                          args.Count,
                                                                          centralHeader.Crc32);

            // Update uncompressed size
            centralHeader.UncompressedSize = checked(centralHeader.UncompressedSize + (uint)args.Count);
        }

        /// <summary>
        /// The compressed size is taken from the finished temp file. An empty result is reset to
        /// Stored, no compression and not encrypted. A new session is created only to release the
        /// modify reference taken in OpenWrite.
        /// </summary>
        private void OnClosingWritingStreamEvent(object sender, NotifyStreamArgs args)
        {
            // Update comp size
            m_centralHeader.CompressedSize = checked((uint)m_tempFile.Size);

            m_zipHandler.Dirty = Dirtiness.Dirty;

            // We need to normalize the compression information
            if (m_centralHeader.CompressedSize == 0)
            {
                // If the compression size is 0, the file must have 0 byte.. It cannot be encrypted or compressed
                m_centralHeader.CompressionMethod = CompressionMethod.Stored;
                m_centralHeader.CompressionLevel = CompressionLevel.None;
                m_centralHeader.Encrypted = false;
            }

            // The file is closed, we release the modify object.
            m_isOpenWrite = false;

            FileSystemEvents events = new FileSystemEvents();
            FileSystemEventsSession session = events.CreateSession(this, null);
            m_zipHandler.ReleaseModify(session);
        }

        /// <summary>
        /// Undoes one OpenRead: it decrements the reader count, restores the share flag to allow
        /// reading, and releases the zip handler reference.
        /// </summary>
        void OnClosingReadingStreamEvent(object sender, NotifyStreamArgs args)
        {
            --m_openReadRefCount;
            m_isFileShareRead = true;

            FileSystemEvents events = new FileSystemEvents();
            FileSystemEventsSession session = events.CreateSession(this, null);
            m_zipHandler.Release(session);
        }
        #endregion
    }
}
