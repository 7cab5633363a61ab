/*
 * Wraps a smart-object file record so that a file can be attached from a path or a byte array,
 * encrypted as requested, and read back either decrypted or raw. AttachedFiles holds the set of
 * attached files for one stamp. The constructors only capture a path or bytes. Create stamps the
 * record, reads the file now or defers the read through ReadFileParams, and adds the record to the
 * file table when one is given. When the record's File is null or empty, the content lives on
 * disk, and GetContent reads it from there on every call. AttachedFiles loads its records lazily
 * on first access and keeps extensions unique within the set.
 */
namespace Core.Busi.SmartObjects
{
   #region Using directives

   using System;
   using System.Collections.Generic;
   using System.IO;
   using Core.Data;
   using Core.Data.Res;
   using Core.Interface.IDatabase;
   using Core.Interface.ITables;
   using Core.Sys;

   #endregion

   /// <summary>
   /// Holds one attached file. Nearly every property reads or writes the wrapped record directly,
   /// so setting one changes what Create later adds to the table.
   /// </summary>
   public class AttachedFile
   {
      #region private members

      /// <summary>
      /// Backing record for all the properties; the record constructor replaces it, and otherwise
      /// it starts as a fresh empty record.
      /// </summary>
      private readonly SmartObjectFileRecord _smObjFileRec = new SmartObjectFileRecord();
      /// <summary>
      /// Path given to the path constructors; it stays empty for byte-array and record instances,
      /// so FullName is empty there.
      /// </summary>
      private readonly string _fullName = string.Empty;
      /// <summary>
      /// Pending read queued by Create when loading is delayed; the next GetContentNoCache performs
      /// it once and clears it.
      /// </summary>
      private ReadFileParams _readFileParams;
      private string _inMemoryPath;
      /// <summary>
      /// Set when the bytes were moved to, or loaded from, the storage path built from Stamp and
      /// Extension, so GetContentNoCache builds that path instead of using InMemoryPath.
      /// </summary>
      private bool _storedInMILPath;
      /// <summary>
      /// Target folder of the last UnzipAll, kept so that DeleteUnzippedFiles knows where the
      /// written files are.
      /// </summary>
      private string _unzipPath;

      #endregion

      public AttachedFile()
      {
      }

      /// <summary>
      /// Only records the path and format; no bytes are read until Create or ReadFile runs.
      /// </summary>
      public AttachedFile(string filename, string format)
      {
         _fullName = filename;
         OriginalName = Path.GetFileName(filename);

         Encryption = EncryptionType.None;

         _smObjFileRec.Format = format;
      }

      public AttachedFile(string filename, string format, bool encrypt)
      {
         _fullName = filename;
         OriginalName = Path.GetFileName(filename);

         Encryption = encrypt ? EncryptionType.AES : EncryptionType.None;

         _smObjFileRec.Format = format;
      }

      /// <summary>
      /// Setting Extension here matters later: together with Stamp, it lets ReadFile keep the
      /// content on disk instead of loading it into memory.
      /// </summary>
      public AttachedFile(string filename, string format, string extension, bool encrypt, bool zipped)
      {
         _fullName = filename;
         OriginalName = Path.GetFileName(filename);

         Encryption = encrypt ? EncryptionType.AES : EncryptionType.None;
         Zipped = zipped;

         _smObjFileRec.Format = format;
         _smObjFileRec.Extension = extension;
      }

      /// <summary>
      /// With None, plain bytes are stored as given, while bytes that test as encrypted go through
      /// the encryptor for None instead.
      /// </summary>
      public AttachedFile(byte[] file, string format, string extension)
      {
         ReadFile(file, EncryptionType.None);
         // There is no source path, so OriginalName reads as empty.
         _smObjFileRec.Filename = string.Empty;
         _smObjFileRec.Format = format;
         _smObjFileRec.Extension = extension;
      }

      public AttachedFile(byte[] file, string format, string extension, bool encrypt)
      {
         ReadFile(file, encrypt ? EncryptionType.AES : EncryptionType.None);
         _smObjFileRec.Filename = string.Empty;
         _smObjFileRec.Format = format;
         _smObjFileRec.Extension = extension;
      }

      /// <summary>
      /// Unlike the other byte-array constructors, this one leaves Filename as the new record has
      /// it.
      /// </summary>
      public AttachedFile(byte[] file, string format, string extension, bool encrypt, bool zipped)
      {
         ReadFile(file, encrypt ? EncryptionType.AES : EncryptionType.None);
         _smObjFileRec.Format = format;
         _smObjFileRec.Extension = extension;
         _smObjFileRec.Zipped = zipped;
      }

      /// <summary>
      /// Wraps a record read from the table. An empty File means the bytes were stored on disk at
      /// the Stamp/Extension path, so that path is flagged for reading.
      /// </summary>
      public AttachedFile(SmartObjectFileRecord rec)
      {
         _smObjFileRec = rec;
         if (IsStoredOnFileSystem())
         {
            _storedInMILPath = true;
         }
      }

      /// <summary>
      /// True only after the table's Add has reported success through AddToTableIfNeeded.
      /// </summary>
      internal bool AddedToTable { get; private set; }

      #region Properties
      /// <summary>
      /// Timestamp of last access
      /// </summary>
      public XWDateTime Accessed
      {
         get { return _smObjFileRec.Accessed; }
         set { _smObjFileRec.Accessed = value; }
      }

      /// <summary>
      /// Write-only, and Size follows the array length, with 0 for null. Reading goes through
      /// GetContent.
      /// </summary>
      public byte[] Content
      {
         set
         {
            _smObjFileRec.File = value;
            _smObjFileRec.Size = value == null ? 0 : value.Length;
         }
      }

      public string InMemoryPath
      {
         get { return _inMemoryPath; }
         set { _inMemoryPath = value; }
      }

      /// <summary>
      /// A null or zero-length File marks disk-stored content; the stream overload of SetFileBytes
      /// stores an empty array to set this marker.
      /// </summary>
      public bool IsStoredOnFileSystem()
      {
         return _smObjFileRec.File == null || _smObjFileRec.File.Length == 0;
      }

      // Named by 078 (Ixrerio.Busi.DataTransfer) and other callers without an argument; they load the bytes as
      // documents, so the contents come decrypted.
      public byte[] GetContent()
      {
         return GetContent(true);
      }

      /// <summary>
      /// Gets the contents of the current file.
      /// </summary>
      /// <param name="decrypt">True to decrypt the contents, False to get them raw.</param>
      public byte[] GetContent(bool decrypt)
      {
         //the caller does not need the encrypted state (boolenum) here.
         ApplicationData.BoolEnum shouldNotBeUsed;
         return GetContent(decrypt, out shouldNotBeUsed);
      }

      public byte[] GetContent(bool decrypt, string specificFileName)
      {
         //specificFilename is never cached if it's there. decrypt behaviour
         //doesn't change encrypted state (boolenum), so no need for a boolenum here.
         ApplicationData.BoolEnum shouldNotBeUsed;
         return GetContent(decrypt, specificFileName, out shouldNotBeUsed);
      }

      public byte[] GetContent(bool decrypt, out ApplicationData.BoolEnum wasEncrypted)
      {
         return GetContent(decrypt, string.Empty, out wasEncrypted);
      }

      public byte[] GetContent(bool decrypt, string specificFileName, out ApplicationData.BoolEnum wasEncrypted)
      {
         // The content read is not cached back into the record, so the stored bytes always match
         // Encryption and disk files stay on disk.
         byte[] content = GetContentNoCache(decrypt, out wasEncrypted);
         // With a non-empty name and a valid zip, only that entry is returned; otherwise the whole
         // content is returned.
         return UnzipSpecificIfNeeded(content, specificFileName);
      }

      private byte[] GetContentNoCache(bool decrypt, out ApplicationData.BoolEnum wasEncrypted)
      {
         // Runs any deferred read first, so content created with delayed loading is still
         // available here.
         if (_readFileParams != null)
         {
            ReadFile(_readFileParams);
            _readFileParams = null;
         }

         if (IsStoredOnFileSystem())
         {
            // Stays Unknown if the file is missing and the record bytes are returned instead.
            wasEncrypted = ApplicationData.BoolEnum.Unknown;
            string filename;
            // The storage-folder name is used only when the file was moved there or loaded from a
            // record, and Stamp and Extension are set; otherwise the in-memory path, or failing
            // that the original path, is read.
            if (_storedInMILPath && !string.IsNullOrEmpty(Stamp) && !string.IsNullOrEmpty(Extension))
               filename = SmartObjectRecord.GetMILFileName(Stamp, Extension, ApplicationData.Instance);
            else
               filename = InMemoryPath ?? _fullName;

            if (File.Exists(filename))
               using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
               {
                  wasEncrypted = (EncryptionManager.IsEncrypted(fs) ? ApplicationData.BoolEnum.Yes : ApplicationData.BoolEnum.No);
                  long size = fs.Length;
                  // Decrypts only when asked and when the file tests as encrypted; otherwise the
                  // raw file bytes come back, which for an encrypted file is the ciphertext.
                  if (decrypt && wasEncrypted == ApplicationData.BoolEnum.Yes)
                  {
                     using (MemoryStream ms = new MemoryStream((int)size))
                     {
                        EncryptionManager.GetDecryptor().Decrypt(fs, ms);
                        return ms.ToArray(); //newly allocated byte[]
                     }
                  }

                  byte[] buffer = new byte[size];
                  fs.Read(buffer, 0, (int)size);
                  return buffer; //newly allocated
               }
            // The file is missing, so this falls back to the record bytes, which on this branch
            // are null or empty.
            return _smObjFileRec.File;
         }

         // In-memory case: a false decrypt flag or null bytes leave wasEncrypted Unknown, and
         // bytes without an encryption header come back unchanged with No.
         if (decrypt && _smObjFileRec.File != null)
         {
            wasEncrypted = (EncryptionManager.IsEncrypted(_smObjFileRec.File) ? ApplicationData.BoolEnum.Yes : ApplicationData.BoolEnum.No);
            if (wasEncrypted == ApplicationData.BoolEnum.Yes)
            {
               MemoryStream src = new MemoryStream(_smObjFileRec.File);
               MemoryStream dest = new MemoryStream((int)src.Length);
               EncryptionManager.GetDecryptor().Decrypt(src, dest);

               return dest.ToArray();
            }
         }
         else
            wasEncrypted = ApplicationData.BoolEnum.Unknown;

         return _smObjFileRec.File;
      }

      public object CachedData { get; set; }

      public string FullName
      {
         get { return _fullName; }
      }

      public XWDateTime Created
      {
         get { return _smObjFileRec.Created; }
         set { _smObjFileRec.Created = value; }
      }

      public EncryptionType Encryption
      {
         get { return _smObjFileRec.Encryption; }
         set { _smObjFileRec.Encryption = value; }
      }

      public bool Zipped
      {
         get { return _smObjFileRec.Zipped; }
         set { _smObjFileRec.Zipped = value; }
      }

      public string Extension
      {
         get { return _smObjFileRec.Extension; }
         set { _smObjFileRec.Extension = value; }
      }

      public string Format
      {
         get { return _smObjFileRec.Format; }
         set { _smObjFileRec.Format = value; }
      }

      public XWDateTime Modified
      {
         get { return _smObjFileRec.Modified; }
         set { _smObjFileRec.Modified = value; }
      }

      public string OriginalName
      {
         get
         {
            // Null is reported as empty, so callers can use the name without a null check.
            if (_smObjFileRec.Filename == null) return "";

            return _smObjFileRec.Filename;
         }

         set { _smObjFileRec.Filename = value; }
      }

      /// <summary>
      /// Read-only here; it is set through Content, or through SetFileBytes when the content stays
      /// on disk.
      /// </summary>
      public int Size
      {
         get { return _smObjFileRec.Size; }
      }

      public string Stamp
      {
         get { return _smObjFileRec.Stamp; }
         set { _smObjFileRec.Stamp = value; }
      }
      #endregion

      /// <summary>
      /// Stamps the record, then reads the source unless the record already holds bytes. For
      /// example, with no table and delayLoadingFileBytes true, the read is only queued and runs on
      /// the first GetContent. With a table it always runs now, because the record must hold its
      /// bytes or the disk marker before Add.
      /// </summary>
      public bool Create(string stamp, ISmartObjectFile sofTbl, bool delayLoadingFileBytes = false)
      {
         _smObjFileRec.Stamp = stamp;

         //if SmartObjectFileRecord is already set then everything is loaded
         if (_smObjFileRec.File != null)
            return true;

         //either a uri or a local path
         _readFileParams = new ReadFileParams(
            InMemoryPath ?? _fullName,
            sofTbl != null,//i.e. move file
            _smObjFileRec.Encryption,
            sofTbl == null ? ApplicationData.Instance : sofTbl.Instance);

         // A table forces an immediate read, and the queued params are cleared so the read is not
         // repeated.
         if (!delayLoadingFileBytes || sofTbl != null)
         {
            ReadFile(_readFileParams);
            _readFileParams = null;
         }

         //possible to create an attached file in memory by mistake if not persisted.
         if (sofTbl == null)
            return true;

         // A null stamp means ReadFile took the byte-array path, so nothing was moved; the record
         // is simply not added.
         if (stamp == null)
            return false;

         return AddToTableIfNeeded(sofTbl);
      }

      internal bool AddToTableIfNeeded(ISmartObjectFile sofTbl)
      {
         // Remembers the table's result, so a false Add leaves AddedToTable false.
         AddedToTable = sofTbl.Add(_smObjFileRec);
         return AddedToTable;
      }

      private void ReadFile(ReadFileParams readFileParams)
      {
         ReadFile(readFileParams.Filename, readFileParams.MoveFile, readFileParams.EncryptionType, readFileParams.Instance);
      }

      /// <summary>
      /// Copies the file's timestamps into the record, then either loads all the bytes into memory
      /// or passes a stream to the overload that keeps the content on disk.
      /// </summary>
      public void ReadFile(string filename, bool moveFile, EncryptionType encrypt, int instance)
      {
         FileInfo fileInfo = new FileInfo(filename);
         _smObjFileRec.Created = new XWDateTime(fileInfo.CreationTime);
         _smObjFileRec.Accessed = new XWDateTime(fileInfo.LastAccessTime);
         _smObjFileRec.Modified = new XWDateTime(fileInfo.LastWriteTime);

         // Without both Stamp and Extension no storage path can be built, so the bytes are read
         // into memory; one build product always takes this branch.
         if (BuildType.Product == BuildProductEnum.Servu || string.IsNullOrEmpty(Stamp) || string.IsNullOrEmpty(Extension))
            SetFileBytes(SysFile.ReadAllBytes(filename), encrypt);
         else
            SetFileBytes(new FileStream(filename, FileMode.Open, FileAccess.ReadWrite), encrypt, moveFile, instance);
      }

      /// <summary>
      /// Defaults moveFile to true, but the move happens only when the four-argument overload takes
      /// its stream branch.
      /// </summary>
      public void ReadFile(string filename, EncryptionType encrypt, int instance)
      {
         ReadFile(filename, true, encrypt, instance);
      }

      private void ReadFile(byte[] bytes, EncryptionType encrypt)
      {
         _smObjFileRec.Encryption = encrypt;
         // Byte input has no file times, so Created, Accessed and Modified all get the same
         // XWDateTime value.
         XWDateTime now = new XWDateTime(true);
         _smObjFileRec.Created = now;
         _smObjFileRec.Accessed = now;
         _smObjFileRec.Modified = now;

         SetFileBytes(bytes, encrypt);
      }

      /// <summary>
      /// Makes sure the on-disk content is in the requested encryption, writing a temp file when it
      /// is not, and then optionally moves the file to the storage path. The record keeps only the
      /// size and an empty File array, which marks the content as disk-stored.
      /// </summary>
      private void SetFileBytes(FileStream fs, EncryptionType encrypt, bool moveFile, int instance)
      {
         try
         {
            if (!AlreadyEncrypted(fs, encrypt))
            {
               // CreateNew throws if the temp name already exists, rather than overwriting that
               // file.
               FileStream feFs = new FileStream(Paths.GetTempFilename(), FileMode.CreateNew, FileAccess.ReadWrite);
               ReadFile(fs, feFs, encrypt);
               fs.Close();
               // From here on, fs is the temp file, so both Size and the move use the encrypted
               // copy and the source file is left where it was.
               fs = feFs;
            }

            // checked throws OverflowException for files larger than int.MaxValue bytes, instead
            // of wrapping to a negative size.
            int length = checked((int)fs.Length);

            if (moveFile)
            {
               string milFilename = SmartObjectRecord.GetMILFileName(Stamp, Extension, instance);
               // The names are compared case-insensitively, so a file already at the storage path
               // is not moved onto itself.
               if (milFilename.ToLower() != fs.Name.ToLower())
               {
                  string tempFilename = fs.Name;
                  fs.Close();

                  File.Move(tempFilename, milFilename);
               }
               _storedInMILPath = true;
               // Also stored as InMemoryPath, which GetContentNoCache falls back to if Stamp or
               // Extension is later empty.
               InMemoryPath = milFilename;
            }

            _smObjFileRec.Size = length;
            // An empty array rather than null is stored; IsStoredOnFileSystem treats both the same
            // way.
            _smObjFileRec.File = new byte[0];
         }
         finally
         {
            // Closes whichever stream fs now refers to, including on failure; closing an already
            // closed FileStream does nothing.
            fs.Close();
         }
      }

      /// <summary>
      /// Encrypts in memory only when the bytes don't already match the requested type; Content
      /// then sets File and Size together.
      /// </summary>
      private void SetFileBytes(byte[] bytes, EncryptionType encrypt)
      {
         if (!AlreadyEncrypted(bytes, encrypt))
         {
            using (MemoryStream input = new MemoryStream(bytes))
            {
               using (MemoryStream output = new MemoryStream())
               {
                  ReadFile(input, output, encrypt);
                  bytes = output.ToArray();
               }
            }
         }
         Content = bytes;
      }

      /// <summary>
      /// If a name is given but the content is not a valid zip, or fails to load, the whole content
      /// is returned unchanged.
      /// </summary>
      private static byte[] UnzipSpecificIfNeeded(byte[] bytes, string specificFileName)
      {
         if (!string.IsNullOrEmpty(specificFileName) && XactZip.IsValidZip(bytes))
         {
            string errorMsg;
            XactZip zip = new XactZip();
            if (zip.Load(bytes, out errorMsg))
               return zip.ReadFile(specificFileName);
         }

         return bytes; 
      }

      /// <summary>
      /// Despite its name, this encrypts: it copies input to output through the encryptor chosen
      /// for the type.
      /// </summary>
      private static void ReadFile(Stream input, Stream output, EncryptionType encrypt)
      {
         IEncryptor encryptor = EncryptionManager.GetEncryptor(encrypt);
         encryptor.Encrypt(input, output);
      }

      /// <summary>
      /// Decides whether the content already matches the requested type, and for None a match means
      /// there is no encryption header. Any other type returns false, so that content always goes
      /// through the encryptor.
      /// </summary>
      private static bool AlreadyEncrypted(Stream stream, EncryptionType encrypt)
      {
         switch (encrypt)
         {
            case EncryptionType.AES:
               return EncryptionManager.IsAESEncrypted(stream);
            case EncryptionType.DES:
               return EncryptionManager.IsDESEncrypted(stream);
            case EncryptionType.None:
               return !EncryptionManager.IsEncrypted(stream);
         }
         return false;
      }

      private static bool AlreadyEncrypted(byte[] bytes, EncryptionType encrypt)
      {
         switch (encrypt)
         {
            case EncryptionType.AES:
               return EncryptionManager.IsAESEncrypted(bytes);
            case EncryptionType.DES:
               return EncryptionManager.IsDESEncrypted(bytes);
            case EncryptionType.None:
               return !EncryptionManager.IsEncrypted(bytes);
         }
         return false;
      }

      /// <summary>
      /// Decrypts the content, from the stored bytes or the disk file, and extracts every entry
      /// into path. The written files are recorded in UnzippedFiles, which is replaced on each
      /// call.
      /// </summary>
      public bool UnzipAll([NotNull]string path, [CanBeNull]out string reason)
      {
         _unzipPath = path;
         UnzippedFiles = new List<FileInfo>();

         ApplicationData.BoolEnum shouldNotBeUsed;

         XactZip zip = new XactZip();
         if (!zip.UnzipAll(GetContentNoCache(true, out shouldNotBeUsed), _unzipPath, UnzippedFiles, out reason))
         {
            return false;
         }

         reason = null;
         return true;
      }

      public List<FileInfo> UnzippedFiles { get; private set; }

      public bool DeleteUnzippedFiles([CanBeNull]out string reason)
      {
         // Without an earlier UnzipAll there is nothing to delete, so this succeeds with a null
         // reason.
         if (UnzippedFiles == null || _unzipPath == null)
         {
            reason = null;
            return true;
         }
         return XactZip.DeleteAllUnzippedFiles(UnzippedFiles, _unzipPath, out reason);
      }

      /// <summary>
      /// Snapshot of the arguments a deferred read needs, taken when Create runs, so later changes
      /// to InMemoryPath don't change which file is read.
      /// </summary>
      internal class ReadFileParams
      {
         internal readonly string Filename;
         internal readonly bool MoveFile;
         internal readonly EncryptionType EncryptionType;
         internal readonly int Instance;

         internal ReadFileParams(string filename, bool moveFile, EncryptionType encrypt, int instance)
         {
            Filename = filename;
            MoveFile = moveFile;
            EncryptionType = encrypt;
            Instance = instance;
         }
      }
   }

   /// <summary>
   /// This class is a collection of attached files.
   /// </summary>
   public class AttachedFiles
   {
      #region private members

      private List<AttachedFile> _files;
      /// <summary>
      /// True for the parameterless constructor, which has nothing to load; the table constructor
      /// clears it to trigger one lazy load.
      /// </summary>
      private bool _loaded = true;
      private ISmartObjectFile _fileTable;
      private string _stamp;
      #endregion

      /// <summary>
      /// Every public member calls LoadFilesIfNeeded first, so the records for the stamp are read
      /// on the first use of any of them.
      /// </summary>
      public AttachedFile this[int index]
      {
         get
         {
            LoadFilesIfNeeded();
            return _files[index];
         }
         set
         {
            LoadFilesIfNeeded();
            _files[index] = value;
         }
      }

      public AttachedFile this[string ext]
      {
         get
         {
            LoadFilesIfNeeded();
            foreach (AttachedFile file in _files)
            {
               // Plain string equality, so the match is case-sensitive; the first match is
               // returned, or null if none matches.
               if (file.Extension == ext)
                  return file;
            }
            return null;
         }
      }

      public AttachedFiles(ISmartObjectFile fileTable, string stamp) : this()
      {
         _fileTable = fileTable;
         _stamp = stamp;
         _loaded = false;
      }

      public AttachedFiles()
      {
        _files = new List<AttachedFile>();
      }

      /// <summary>
      /// A null extension gets the next number, while an existing extension must be unique or an
      /// exception is thrown. A null file skips both checks and is still added.
      /// </summary>
      public void Add(AttachedFile file)
      {
         LoadFilesIfNeeded();

         if (file != null)
         {
            string extension = file.Extension;

            if (extension == null)
            {
               file.Extension = GetNextExtension();
            }
            else
            {
               //make sure there isn't already an attached file with this extension
               foreach (AttachedFile f in _files)
               {
                  if (f.Extension == extension)
                     throw new Exception(RS.A_FILE_WITH_EXTENSION_0_ALREADY_EXISTS_IN_THE_SMARTOBJECT(extension));
               }
            }
         }

         _files.Add(file);
      }

      /// <summary>
      /// Returns one past the highest numeric extension, ignoring non-numeric ones, padded to three
      /// digits. For example, the extensions 001, 004 and pdf give 005, an empty set gives 001, and
      /// 1000 gives 1001.
      /// </summary>
      private string GetNextExtension()
      {
         LoadFilesIfNeeded();

         int next = 1;
         int extension;
         foreach (AttachedFile file in _files)
         {
            if (int.TryParse(file.Extension, out extension) && extension >= next)
            {
               next = extension + 1;
            }
         }
         return String.Format("{0:D3}", next);
      }

      public void LoadFilesIfNeeded()
      {
         if (!_loaded)
         {
            // The flag is set before loading, so the Add calls below, which call back into this
            // method, don't start a second load.
            _loaded = true;

            SmartObjectFileRecord[] recs;
            if (_fileTable != null && _stamp != null && _fileTable.GetAll(_stamp, out recs))
            {
               if (recs != null)
               {
                  foreach (SmartObjectFileRecord rec in recs)
                  {
                     // Goes through Add, so a duplicate extension among the stored records throws.
                     Add(new AttachedFile(rec));
                  }
               }
            }
            // The table and stamp are dropped after one attempt, so a failed or empty GetAll is
            // not retried.
            _fileTable = null;
            _stamp = null;
         }
      }

      public IEnumerator<AttachedFile> GetEnumerator()
      {
         LoadFilesIfNeeded();
         return _files.GetEnumerator();
      }

      public bool Remove(AttachedFile item)
      {
         LoadFilesIfNeeded();
         return _files.Remove(item);
      }

      public int Count
      {
         get
         {
            LoadFilesIfNeeded();
            return _files.Count;
         }
      }

      public int IndexOf(AttachedFile item)
      {
         LoadFilesIfNeeded();
         return _files.IndexOf(item);
      }
   }
}
