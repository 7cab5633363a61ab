/*
 * Models a transfer package made of a header of named properties plus attached files, held in a
 * SmartObjectRecord and, when a table is supplied, stored in the smart-object table. An instance
 * comes from one of four sources: a header file on disk, a table record, a downloaded header
 * stream or string, or a type plus core state for a new outgoing package. Create stores it in a
 * box; Dump and DumpAndRestore write the header and attachments to a folder; Cleanup and Delete
 * remove those files. WriteHeader and ParseHeader share one line format, where the Attributes line
 * carries type, transfer and duplicate options. NeedToProcess runs a fixed chain of checks before
 * processing, and UpdateInventory and AddToProgramUpdatesTable record the outcome. Static state is
 * shared by every instance: the last restored header and files, the set of issued stamps, and the
 * cached earliest update date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Core.Busi.SmartObjects
{
    /// <summary>
    /// SetDirectory turns these members into a box letter, a directory and a send flag. Download
    /// and every member after QuickReq have no case there, so they keep the outbox defaults (box
    /// "O", send true) and whatever directory the record already had, which after
    /// AddTempSmartObject is "TEMP".
    /// </summary>
    public enum DirectoryType { Download, Inbox, Pending, AltaBex, Outbox, Auto, Feedback, Collect, Admin, QuickReq,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        ServerOnly, WorkTransfer,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Unknown,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        PriceListRequest, PriceListRequestProOffice,
        // Named by 142 (Ixrerio.MP.EWD: the LANNERA submission), which no version of the enum held; added at the end, no number moved.
        Processing,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        SmarterWayCorporate
    }
    /// <summary>
    /// Most state lives in _smObjRec. The Properties list is the working copy of the header fields,
    /// and PropertyChangesToRecord or Import copies it back into the record's Properties string.
    /// </summary>
    public class SmartObject
    {
        /// <summary>
        /// The type is Unknown and there is no Attributes property, so IsReallyUnknown is true
        /// until a header is parsed. RealHeader creates instances this way and then fills them with
        /// ReadDownloadedHeader.
        /// </summary>
        public SmartObject() { _smObjRec.Type = SmartObjectTypeEnum.Unknown; }

        /// <summary>
        /// Builds a new outgoing object. The file name is generated without checking any folder,
        /// and the transfer option comes from GetDefaultTransferOption and is written into Options.
        /// The sender address leaves out the user prefix for the broadcast types that SendTypeToAll
        /// lists.
        /// </summary>
        public SmartObject(SmartObjectTypeEnum type, [NotNull]ICoreState coreState)
        {
            GenerateFileName(null);
            // Source and destination application are both Service when the running application is
            // Service, and Proxy for every other application.
            ApplicationEnum application = coreState.Application == ApplicationEnum.Service ? ApplicationEnum.Service : ApplicationEnum.Proxy;
            _smObjRec.DestinationApp = application.ToString();
            _smObjRec.Options = (int)GetDefaultTransferOption(type);
            _smObjRec.SourceApp = application.ToString();
            _smObjRec.Type = type;
            _smObjRec.From = GetCurrentUsersAddress(coreState, SendTypeToAll(type));
            // Everything up to and including the first space of the version text is dropped, so "X
            // 1.2" becomes "1.2". When there is no space, IndexOf returns -1, Remove(0, 0) removes
            // nothing, and the whole text is kept.
            SetVersions(new[] { ApplicationData.Version.Remove(0, (ApplicationData.Version.IndexOf(' ') + 1)) });
            // A null user code is stored as an empty string, so the record's User field is never
            // null for objects built here.
            _smObjRec.User = coreState.UserCode ?? string.Empty;
        }

        /// <summary>
        /// True for the four update types sent to every user. For these, the constructor asks
        /// GetCurrentUsersAddress for the bare address instead of "user@address".
        /// </summary>
        private static bool SendTypeToAll(SmartObjectTypeEnum type)
        {
            switch (type)
            {
                case SmartObjectTypeEnum.ProgramUpdate:
                case SmartObjectTypeEnum.DataUpdate:
                case SmartObjectTypeEnum.PostDataUpdateProgramUpdate:
                case SmartObjectTypeEnum.PostDataUpdateSetAllCompleted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Loads an object from a header file on disk. SourcePath becomes the header's full folder
        /// path, which makes UpdateHeaderProperties rewrite that file instead of a table record.
        /// </summary>
        public SmartObject([NotNull]string filename)
        {
            string directory = Path.GetDirectoryName(filename);
            // A path with no directory part leaves SourcePath null. UpdateHeaderProperties then
            // falls through to the table branch.
            SourcePath = directory == null ? null : Path.GetFullPath(directory);

            FileInfo info = new FileInfo(filename);

            // Only a dot after the first character counts as an extension: "0A0B0C0D.HDR" gives
            // "0A0B0C0D". A name with no dot, or one like ".HDR", leaves _filename null, and the
            // SourceFile property is then not set.
            int index = info.Name.LastIndexOf('.');

            if (index > 0)
            {
                _filename = info.Name.Substring(0, index);
            }

            // Parses with downloaded false, so each File line loads its attachment from the same
            // folder as the header.
            ReadHeader(filename);
            // The base name is saved as the SourceFile property. That property travels into the
            // record's properties string, and the record constructor reads it back.
            if (!string.IsNullOrEmpty(_filename)) Properties.SetValue(PropertyID.SourceFile, _filename, true);
        }

        /// <summary>
        /// Rebuilds an object from a stored record. With null coreTables, both table references
        /// stay null, the object reports IsInTable false, and the attachment list is built without
        /// a file table.
        /// </summary>
        public SmartObject([NotNull]SmartObjectRecord rec, ICoreTables coreTables)
        {
            ISmartObject soTbl = coreTables == null ? null : coreTables.SmartObject;
            ISmartObjectFile sofTbl = coreTables == null ? null : coreTables.SmartObjectFile;

            // From here on, UpdateHeaderProperties and DeleteFromTable work against this table.
            _sourceTbl = soTbl;

            _smObjRec = rec;

            AssignProperties();
            // The record's To field is split on ';'. An empty To still yields one empty recipient,
            // so Create does not add the default home address for such records.
            AssignRecipients();

            // The SourceFile property restores the name used when the object was first read from
            // disk. Only when it is missing or empty is a fresh name generated.
            _filename = Properties.GetValue(PropertyID.SourceFile);
            if (string.IsNullOrEmpty(_filename)) GenerateFileName(null);

            // Attachments are looked up by the record's stamp, which ties file rows to their
            // smart-object row.
            _files = new AttachedFiles(sofTbl, rec.Stamp);
        }

        public string SourcePath { get; private set; }

        [NotNull]
        public SmartObjectRecord Record { get { return _smObjRec; } }

        /// <summary>
        /// AssignAttributes adds an Attributes property when it cannot resolve the type pair. So an
        /// object with an unrecognised type is not "really" unknown; only one with no usable
        /// attributes at all is. Create and Import do nothing for such objects.
        /// </summary>
        public bool IsReallyUnknown { get { return Type == SmartObjectTypeEnum.Unknown && Properties[PropertyID.Attributes] == null; } }

        public int CurrentProfile { get; set; }

        public bool PriceListAlreadyCombined { get; set; }

        public string DestinationApplication { get { return _smObjRec.DestinationApp; } set { _smObjRec.DestinationApp = value; } }

        /// <summary>
        /// Duplicate handling lives in bits 8 and 9 of Options (mask 768 = 0x300). All other bits
        /// of Options, including the transfer bits, are left as they are.
        /// </summary>
        public DuplicateOption Duplicate
        {
            get { return (DuplicateOption)(
                _smObjRec.Options & 768); }
            set
            {
                // The old duplicate bits are cleared before the new value is ORed in. Without this
                // step, bits from both values would mix.
                _smObjRec.Options &= ~768;
                _smObjRec.Options |= (int)value;
            }
        }

        public string Filename { get { return _filename; } set { _filename = value; } }

        public AttachedFiles Files { get { return _files; } set { _files = value; } }

        /// <summary>
        /// Collects every Carrier property in header order; duplicates and null values are kept.
        /// Each value is cut to its first two characters, so "03ABC" becomes "03" and "7" stays
        /// "7".
        /// </summary>
        [NotNull]
        public static string[] GetProfiles([NotNull] PropertyList properties)
        {
            List<string> profiles = new List<string>();
            foreach (Property prop in properties)
            {
                if (prop.ID == PropertyID.Carrier)
                {
                    string profile = prop.Value;
                    // Profiles are compared as two-character codes in NeedToProcessProfiles, which
                    // is why longer carrier values are shortened here.
                    if (profile != null && profile.Length > 2) profile = profile.Substring(0, 2);
                    profiles.Add(profile);
                }
            }
            return profiles.ToArray();
        }

        /// <summary>
        /// Returns defaultProfile when no Carrier properties exist. Otherwise CurrentProfile picks
        /// the entry if it is a valid index; for example, with ["01","02"] and CurrentProfile 5,
        /// the result is "01".
        /// </summary>
        public string GetProfile([CanBeNull]string defaultProfile)
        {
            string[] profiles = GetProfiles(Properties);
            if (profiles.Length == 0) return defaultProfile;
            if (CurrentProfile >= 0 && CurrentProfile < profiles.Length) return profiles[CurrentProfile];
            return profiles[0];
        }

        public string[] GetProfiles() { return GetProfiles(Properties); }

        /// <summary>
        /// Replaces every Carrier property with the given list; a null list simply removes them
        /// all. Values are stored as given and are only shortened when read back through
        /// GetProfiles.
        /// </summary>
        public void SetProfiles(string[] profiles)
        {
            Properties.Remove(PropertyID.Carrier);
            if (profiles != null)
            {
                foreach (string profile in profiles) Properties.Add(new Property(PropertyID.Carrier, profile));
            }
        }

        /// <summary>
        /// Returns the CarrierMinus values in header order. Unlike GetProfiles, they are not
        /// shortened, so NeedToProcessProfiles compares them in full.
        /// </summary>
        public string[] GetExcludedProfiles()
        {
            List<string> profiles = new List<string>();
            foreach (Property prop in Properties)
            {
                if (prop.ID == PropertyID.CarrierMinus)
                {
                    profiles.Add(prop.Value);
                }
            }
            return profiles.ToArray();
        }

        /// <summary>
        /// Replaces every CarrierMinus property; a null array leaves none.
        /// </summary>
        public void SetExcludedProfiles(string[] profiles)
        {
            Properties.Remove(PropertyID.CarrierMinus);
            if (profiles != null)
            {
                foreach (string profile in profiles) Properties.Add(new Property(PropertyID.CarrierMinus, profile));
            }
        }

        /// <summary>
        /// The list is created on first access. Assigning null makes the next read create a fresh
        /// empty list, which is why callers never see null.
        /// </summary>
        [NotNull]
        public PropertyList Properties { get { return _properties ?? (_properties = new PropertyList()); } set { _properties = value; } }

        public string GetPropertyValue(PropertyID id)
        {
            return Properties.GetValue(id);
        }

        /// <summary>
        /// Appends a new property, so repeated ids are kept side by side. A null value is never
        /// added, and an empty one only when allowEmpty is true.
        /// </summary>
        public void AddProperty(PropertyID id, string val, bool allowEmpty = true)
        {
            if ((val != null) && (allowEmpty || (val.Length != 0))) Properties.Add(new Property(id, val));
        }

        public void SetProperty(PropertyID id, string val, bool allowEmpty = true)
        {
            Properties.SetValue(id, val, allowEmpty);
        }

        /// <summary>
        /// Looks up the property through the indexer and removes that object. The other removals in
        /// this class use the overload that takes the id.
        /// </summary>
        public void RemoveProperty(PropertyID id)
        {
            Properties.Remove(Properties[id]);
        }

        /// <summary>
        /// Filled from the record's To field or the header's To lines. WriteHeader and Create fall
        /// back to the default home address when the list is empty.
        /// </summary>
        public List<string> Recipients { get { return _recipients; } set { _recipients = value; } }

        public string Sender { get { return _smObjRec.From; } set { _smObjRec.From = value; } }

        public string SourceApplication { get { return _smObjRec.SourceApp; } set { _smObjRec.SourceApp = value; } }

        /// <summary>
        /// The transfer option lives in bits 4 and 5 of Options (mask 48 = 0x30). The setter clears
        /// those bits first and leaves the duplicate bits untouched.
        /// </summary>
        public TransferOption Transfer
        {
            get { return (TransferOption)(_smObjRec.Options & 48); }
            set
            {
                _smObjRec.Options &= ~48;
                _smObjRec.Options |= (int)value;
            }
        }

        public SmartObjectTypeEnum Type { get { return _smObjRec.Type; } set { _smObjRec.Type = value; } }

        public string TypeString { get { return GetTypeString(Type); } }

        public bool Skipped { get { return _skipped; } set { _skipped = value; } }

        /// <summary>
        /// Returns every Version property in header order.
        /// NeedsToAddDataUpdateToProgramUpdatesTable looks in these values for "-above".
        /// </summary>
        public string[] GetVersions()
        {
            List<string> values = new List<string>();
            foreach (Property prop in Properties)
            {
                if (prop.ID == PropertyID.Version)
                {
                    values.Add(prop.Value);
                }
            }
            return values.ToArray();
        }

        /// <summary>
        /// The constructor uses this to put in the single trimmed application version. A null array
        /// removes all Version properties.
        /// </summary>
        public void SetVersions(string[] versions)
        {
            Properties.Remove(PropertyID.Version);
            if (versions != null)
            {
                foreach (string version in versions) Properties.Add(new Property(PropertyID.Version, version));
            }
        }


        /// <summary>
        /// A missing or empty Slot property reads as 0. UpdateInventoryStatus, UpdateInventory and
        /// AddToProgramUpdatesTable treat 0 as "no slot". Text that is not numeric makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public int Slot
        {
            get
            {
                string sSlot = Properties.GetValue(PropertyID.Slot);
                if (!string.IsNullOrEmpty(sSlot))
                {
                    // The only writer is the private setter, called from
                    // NeedToProcessTemporarySlot when a slot map entry redirects this object.
                    int iSlot = Convert.ToInt32(sSlot);
                    return iSlot;
                }
                return 0;
            }
            private set { Properties.SetValue(PropertyID.Slot, value.ToString(), true); }
        }

        /// <summary>
        /// ParseHeader sets this from the header lines. AddTempSmartObject copies it into the
        /// record only when the record's own CRC is still 0.
        /// </summary>
        public int CRC { get; private set; }


        /// <summary>
        /// Shared by every instance in the process. Dump, DumpHeader(dir, encrypt) and RestoreFiles
        /// overwrite these values, and Cleanup clears them only when given the matching header
        /// path.
        /// </summary>
        public static List<string> LastRestoredFiles { get { return _lastRestoredFiles; } set { _lastRestoredFiles = value; } }

        public static string LastRestoredHeader { get { return _lastRestoredHeader; } set { _lastRestoredHeader = value; } }

        /// <summary>
        /// Supplies the fourth field of the Attributes line that WriteHeader writes.
        /// </summary>
        protected string DuplicateString { get { return DuplicateOptionToString(Duplicate); } }

        /// <summary>
        /// Maps each duplicate option to the three-letter code used in the Attributes line. Ask,
        /// and any value without a case, becomes "ASK".
        /// </summary>
        [NotNull]internal static string DuplicateOptionToString(DuplicateOption duplicateOption)
        {
            switch (duplicateOption)
            {
                case DuplicateOption.Overwrite: return "OVR";
                case DuplicateOption.Rename: return "REN";
                case DuplicateOption.Bypass: return "BYP";
                default: return "ASK";
            }
        }

        /// <summary>
        /// The reverse of DuplicateOptionToString. It ignores case, so "ovr" gives Overwrite; null
        /// or unknown text gives Ask, which makes a round trip through the header keep the option.
        /// </summary>
        internal static DuplicateOption StringToDuplicateOption([CanBeNull]string text)
        {
            if (text != null)
            {
                switch (text.ToUpper())
                {
                    case "BYP": return DuplicateOption.Bypass;
                    case "OVR": return DuplicateOption.Overwrite;
                    case "REN": return DuplicateOption.Rename;
                }
            }
            return DuplicateOption.Ask;
        }

        /// <summary>
        /// Cache for RealHeader: set on first access and never reset.
        /// </summary>
        private SmartObject _realHeader;
        /// <summary>
        /// Cache for InventoryRec, built once from the first two attachments.
        /// </summary>
        private InventoryRecord _inventoryRec;

        [NotNull]
        private readonly SmartObjectRecord _smObjRec = new SmartObjectRecord();
        private string _filename;

        /// <summary>
        /// Starts empty for new and file-based objects. The record constructor replaces it with
        /// files loaded by stamp.
        /// </summary>
        private AttachedFiles _files = new AttachedFiles();

        /// <summary>
        /// Recipient addresses in the order they were read. Each one becomes a separate To line in
        /// WriteHeader, while the record stores them joined with ';'.
        /// </summary>
        private List<string> _recipients = new List<string>();

        private PropertyList _properties;

        /// <summary>
        /// Non-null while the object lives in (or was just added to) the smart-object table.
        /// IsInTable, UpdateHeaderProperties and DeleteFromTable all branch on it.
        /// </summary>
        private ISmartObject _sourceTbl;

        private bool _skipped;

        /// <summary>
        /// Some types write the general type string of a different type. For example, ProgramUpdate
        /// and DataUpdate take PriceList's general type, and Attachment takes InstructionData's.
        /// Every type without a case uses its own entry.
        /// </summary>
        private TypeInfo RealTypeInfo
        {
            get
            {
                SmartObjectTypeEnum type;
                switch (_smObjRec.Type)
                {
                    case SmartObjectTypeEnum.ArchiveDataRequest:
                    case SmartObjectTypeEnum.AttachmentRequest:
                        type = SmartObjectTypeEnum.None;
                        break;
                    case SmartObjectTypeEnum.ProgramUpdate:
                    case SmartObjectTypeEnum.DataUpdate:
                        type = SmartObjectTypeEnum.PriceList;
                        break;
                    case SmartObjectTypeEnum.Attachment: type = SmartObjectTypeEnum.InstructionData; break;
                    case SmartObjectTypeEnum.CombinedPhotoUpdate: type = SmartObjectTypeEnum.PhotoUpdate; break;
                    case SmartObjectTypeEnum.EnumUpdate: type = SmartObjectTypeEnum.UserCode; break;
                    case SmartObjectTypeEnum.PostMappingDataUpdate: type = SmartObjectTypeEnum.MappingDataUpdate; break;
                    default: type = _smObjRec.Type; break;
                }
                return TypeInfo.GetTypeInfo(type);
            }
        }

        /// <summary>
        /// The first field of the Attributes line. It is null when TypeInfo has no entry for the
        /// mapped type, and string.Format then writes it as empty.
        /// </summary>
        protected string GeneralTypeString
        {
            get
            {
                TypeInfo info = RealTypeInfo;
                if (info != null) return info.GeneralType;
                return null;
            }
        }

        /// <summary>
        /// The second field of the Attributes line. Only CombinedPhotoUpdate borrows the mapped
        /// type's specific string; every other type uses its own.
        /// </summary>
        protected string SpecificTypeString
        {
            get
            {
                // For CombinedPhotoUpdate, both type strings come from PhotoUpdate's entry. Other
                // types pair the mapped general string with their own specific string.
                TypeInfo info = _smObjRec.Type == SmartObjectTypeEnum.CombinedPhotoUpdate ? RealTypeInfo : TypeInfo.GetTypeInfo(_smObjRec.Type);
                if (info != null) return info.SpecificType;
                return null;
            }
        }

        protected string TransferString { get { return TransferOptionToString(Transfer); } }

        /// <summary>
        /// Only Record is written as "REC"; File and any other value become "FIL".
        /// </summary>
        [NotNull]
        internal static string TransferOptionToString(TransferOption transferOption)
        {
            switch (transferOption)
            {
                case TransferOption.Record: return "REC";
                default: return "FIL";
            }
        }

        /// <summary>
        /// Any text other than "REC" (in any case), including null, reads as File.
        /// </summary>
        internal static TransferOption StringToTransferOption([CanBeNull]string text)
        {
            if (text != null)
            {
                string upperText = text.ToUpper();
                switch (upperText)
                {
                    case "REC": return TransferOption.Record;
                }
            }
            return TransferOption.File;
        }

        /// <summary>
        /// The header name is the base name plus ".HDR". With a null _filename the result is just
        /// ".HDR"; Dump avoids this by generating a name first.
        /// </summary>
        [NotNull]
        public string GetHeaderFilename()
        {
            return _filename + "." + "HDR";
        }

        /// <summary>
        /// Reads ExpirationDate through XWDateTime.FromDb and compares it with the local time. A
        /// date equal to now already counts as expired, and then a reason showing both values is
        /// returned. With no properties or no date, it returns false and a null reason.
        /// </summary>
        private static bool HasExpired([CanBeNull]PropertyList properties, [CanBeNull]out string reason)
        {
            if (properties != null)
            {
                string expires = properties.GetValue(PropertyID.ExpirationDate);
                if (!string.IsNullOrEmpty(expires))
                {
                    // The stored text is parsed in the database format that XWDateTime.FromDb
                    // reads; any parsing rules are XWDateTime's own.
                    DateTime expirationTime = XWDateTime.FromDb(expires).DateTime;
                    DateTime now = DateTime.Now;
                    if (expirationTime <= now)
                    {
                        reason = string.Format("Expired ('{0}' <= '{1}')", expirationTime, now);
                        return true;
                    }
                }
            }
            reason = null;
            return false;
        }

        /// <summary>
        /// True only while the object is tied to the smart-object table; a failed
        /// AddTempSmartObject resets it to false.
        /// </summary>
        public bool IsInTable { get { return _sourceTbl != null; } }

        /// <summary>
        /// Built lazily once the object has at least two attachments. The content of the INI-format
        /// file goes first: if the first file's format is INI, the order is (first, second);
        /// otherwise it is (second, first). With fewer than two files it stays null and is checked
        /// again on each read.
        /// </summary>
        public InventoryRecord InventoryRec
        {
            get
            {
                if (_inventoryRec == null && Files.Count >= 2)
                {
                    // The format is compared case-insensitively, so "ini" and "INI" both put the
                    // first attachment first.
                    if (string.Compare(Files[0].Format, "INI", StringComparison.InvariantCultureIgnoreCase) != 0)
                    {
                        _inventoryRec = new InventoryRecord(Files[1].GetContent(true), Files[0].GetContent(true));
                    }
                    else
                    {
                        _inventoryRec = new InventoryRecord(Files[0].GetContent(true), Files[1].GetContent(true));
                    }
                }
                return _inventoryRec;
            }
        }

        /// <summary>
        /// For an UpdateDataComplete object, this is the header embedded in its inventory record,
        /// parsed into a new instance. For every other object, and when there is no embedded
        /// header, it is the object itself. Checks of type, subtype and temporary slot read from
        /// here.
        /// </summary>
        public SmartObject RealHeader
        {
            get
            {
                if (_realHeader == null)
                {
                    // The cache is set to this object before the embedded header is looked up, so
                    // a missing or empty header leaves the object itself as the result.
                    _realHeader = this;
                    if (Type == SmartObjectTypeEnum.UpdateDataComplete && (InventoryRec != null))
                    {
                        string header = _inventoryRec.GetHeader();
                        if (!string.IsNullOrEmpty(header))
                        {
                            _realHeader = new SmartObject();
                            _realHeader.ReadDownloadedHeader(header);
                        }
                    }
                }
                return _realHeader;
            }
        }

        /// <summary>
        /// Registers a downloaded file that stays at filePath instead of being loaded into memory.
        /// The shared overload supplies the file entry and its timestamps.
        /// </summary>
        public void AttachDownloadedFile(string filePath, string ext, long createTime, long accessTime, long writeTime)
        {
            AttachedFile file = AttachDownloadedFile(ext, createTime, accessTime, writeTime);
            file.InMemoryPath = filePath;
        }

        /// <summary>
        /// Reuses the attachment with the same extension if there is one, so a header's File line
        /// and the file's own download can fill the same entry in either order. The three FILETIME
        /// values become timestamps, and values that cannot be converted fall back through
        /// FileTimeToDateTime.
        /// </summary>
        public AttachedFile AttachDownloadedFile(string ext, long createTime, long accessTime, long writeTime)
        {
            AttachedFile file = _files[ext];
            if (file == null)
            {
                file = new AttachedFile { Extension = ext };
                _files.Add(file);
            }
            file.Created = FileTimeToDateTime(createTime);
            file.Accessed = FileTimeToDateTime(accessTime);
            file.Modified = FileTimeToDateTime(writeTime);
            return file;
        }

        /// <summary>
        /// Copies the whole stream's bytes into the attachment, whatever the stream's current
        /// position.
        /// </summary>
        public void AttachDownloadedFile([NotNull]MemoryStream stream, string ext, long createTime, long accessTime, long writeTime)
        {
            AttachedFile file = AttachDownloadedFile(ext, createTime, accessTime, writeTime);
            file.Content = stream.ToArray();
        }

        /// <summary>
        /// Creates the file against the record's current stamp before adding it. Create later calls
        /// Create on every attachment again, using the stamp it has just assigned.
        /// </summary>
        public void AttachFile(string filename, string format, string extension, bool encrypt, bool zipped, ISmartObjectFile sofTbl)
        {
            AttachedFile file = new AttachedFile(filename, format, extension, encrypt, zipped);
            file.Create(_smObjRec.Stamp, sofTbl, false);
            _files.Add(file);
        }

        /// <summary>
        /// Copies header-level state back into the record. Auto is true whenever an Automatic
        /// property exists, whatever its value, and the current header length is added to Size
        /// instead of replacing it.
        /// </summary>
        private void PropertyChangesToRecord()
        {
            _smObjRec.Auto = Properties[PropertyID.Automatic] != null;
            _smObjRec.Properties = Properties.ToString();
            // DumpHeader serialises the full header, including File lines, so this length depends
            // on the attachments already being in _files.
            _smObjRec.Size += DumpHeader().Length;
        }

        /// <summary>
        /// Shortcut for creating without progress reporting or delayed loading.
        /// </summary>
        public bool Create(DirectoryType dirType, ICoreTables coreTables)
        {
            return Create(dirType, coreTables, null);
        }

        /// <summary>
        /// Inserts a placeholder record (box "T", directory "TEMP", not for sending) under a fresh
        /// stamp, trying up to five stamps. With no table it succeeds at once without storing
        /// anything. After five failed inserts the object is detached and false is returned.
        /// </summary>
        private bool AddTempSmartObject(ISmartObject soTbl)
        {
            _sourceTbl = soTbl;

            // Every attempt generates a new stamp and a new time. So if the insert failed because
            // the stamp was taken, the next attempt uses a different one.
            for (int i = 0; i < 5; i++)
            {
                _smObjRec.Stamp = GenerateStamp(soTbl);
                _smObjRec.DateTime = new XWDateTime(true, SaveFormat.DateTime);
                _smObjRec.Box = "T";
                _smObjRec.Send = false;
                _smObjRec.Directory = "TEMP";

                // A CRC already on the record is kept; the parsed header CRC is used only when the
                // record has none.
                if (_smObjRec.CRC == 0)
                {
                    _smObjRec.CRC = CRC;
                }

                // Without a table there is nothing to insert. The object stays detached, and
                // Create later skips every table step.
                if (_sourceTbl == null) return true;

                if (_sourceTbl.Add(_smObjRec))
                {
                    // Once the object is in the table, SourcePath is cleared so that
                    // UpdateHeaderProperties updates the record instead of rewriting the original
                    // header file.
                    SourcePath = null;
                    return true;
                }
            }
            // After five failed inserts, IsInTable becomes false and Create gives up.
            _sourceTbl = null;
            return false;
        }

        /// <summary>
        /// Inbox, Pending and the "M" box all share the INBOX directory with sending turned off;
        /// they differ only in the box letter. The remaining outgoing kinds stay in box "O" with
        /// sending on and only change the directory.
        /// </summary>
        private void SetDirectory(DirectoryType dirType)
        {
            _smObjRec.Box = "O";
            _smObjRec.Send = true;
            // Types without a case keep the directory already on the record, which is "TEMP" when
            // called from Create.
            switch (dirType)
            {
                case DirectoryType.Inbox: _smObjRec.Box = "I"; _smObjRec.Directory = DIRECTORY_INBOX; _smObjRec.Send = false; break;
                case DirectoryType.Pending: _smObjRec.Box = "P"; _smObjRec.Directory = DIRECTORY_INBOX; _smObjRec.Send = false; break;
                case DirectoryType.AltaBex: _smObjRec.Box = "M"; _smObjRec.Directory = DIRECTORY_INBOX; _smObjRec.Send = false; break;
                case DirectoryType.Outbox: _smObjRec.Directory = DIRECTORY_OUTBOX; break;
                case DirectoryType.Auto: _smObjRec.Directory = DIRECTORY_AUTO; break;
                case DirectoryType.Feedback: _smObjRec.Directory = DIRECTORY_FEEDBACK; break;
                case DirectoryType.Collect: _smObjRec.Directory = DIRECTORY_DATACOL; break;
                case DirectoryType.Admin: _smObjRec.Directory = DIRECTORY_ADMIN; break;
                case DirectoryType.QuickReq: _smObjRec.Directory = DIRECTORY_QUICK_REQUEST; break;
            }
        }

        /// <summary>
        /// Create without delayed loading of attached files.
        /// </summary>
        public bool Create(DirectoryType dirType, ICoreTables coreTables, IDynamicProgress prog) { return Create(dirType, coreTables, false, prog); }

        /// <summary>
        /// Stores the object in the box for dirType. The order of steps is: placeholder record
        /// (which gives the stamp), box and directory, attachments created under the stamp, sizes
        /// and recipients, record update, then file rows. Every failure after the placeholder
        /// deletes the record by stamp, so no half-created entry stays in the table. When no table
        /// is available, only the in-memory record is filled.
        /// </summary>
        public bool Create(DirectoryType dirType, ICoreTables coreTables, bool delayLoadingAttachedFiles, IDynamicProgress prog)
        {
            // Objects with no resolvable type and no Attributes are refused before anything is
            // stored.
            if (IsReallyUnknown) return false;

            // This must run first: it assigns the stamp that the attachments and the later Update
            // depend on.
            if (!AddTempSmartObject(coreTables == null ? null : coreTables.SmartObject)) return false;
            // The file table is used only when the smart-object table is in use, so detached
            // objects never write file rows.
            ISmartObjectFile sofTbl = _sourceTbl == null || coreTables == null ? null : coreTables.SmartObjectFile;

            // Box and directory are set after the placeholder insert, so the table first holds the
            // object as TEMP and only takes the real box through the Update further down.
            SetDirectory(dirType);

            // With no recipients, the default home address from the constants region is used, the
            // same address WriteHeader falls back to.
            if (_recipients.Count == 0) _recipients.Add(SmartObject.XactNetHome);

            // Progress for gathering files is shown only when there is more than one attachment;
            // the import phase below always reports to prog.
            IDynamicProgress attachProgress = _files.Count > 1 ? prog : null;

            ProgressHelpers.Begin(attachProgress, RS.GATHERING_FILES, Files.Count, AllowCancelEnum.Yes);
            try
            {
                int i = 0;
                foreach (AttachedFile file in _files)
                {
                    ProgressHelpers.CurrentItem(attachProgress, file.OriginalName);
                    // When delayLoadingAttachedFiles is true, the flag is passed to
                    // AttachedFile.Create. Any failure removes the placeholder record and ends
                    // with false.
                    if (!file.Create(_smObjRec.Stamp, sofTbl, delayLoadingAttachedFiles))
                    {
                        // The return inside the try still runs the finally, so the progress
                        // display is closed on failure too.
                        if (_sourceTbl != null) _sourceTbl.Delete(_smObjRec.Stamp);
                        return false;
                    }
                    ProgressHelpers.SetValue(attachProgress, ++i);
                }
            }
            finally { ProgressHelpers.End(attachProgress); }

            // Size accumulates from whatever the record already held: each attachment adds its
            // size, and PropertyChangesToRecord then adds the header length.
            foreach (AttachedFile file in _files) _smObjRec.Size += file.Size;

            // Recipients are stored in the record joined with ';', the form AssignRecipients
            // splits again.
            _smObjRec.To = string.Join(";", _recipients.ToArray());

            // This must come after the attachments are added and To is set, because the header
            // length added to Size includes the File and To lines.
            PropertyChangesToRecord();

            // The placeholder row is overwritten with the final box, directory, size and
            // properties. If the update fails, the row is deleted so that no TEMP entry remains.
            if (_sourceTbl != null && !_sourceTbl.Update(_smObjRec.Stamp, _smObjRec))
            {
                _sourceTbl.Delete(_smObjRec.Stamp);
                return false;
            }

            // The second phase writes file rows. It runs only after the smart-object row holds its
            // final values.
            ProgressHelpers.Begin(prog, RS.IMPORTING_FILES, Files.Count, AllowCancelEnum.Yes);
            try
            {
                int i = 0;
                foreach (AttachedFile file in Files)
                {
                    ProgressHelpers.CurrentItem(prog, file.OriginalName);
                    // Attachments already in the table are skipped. A failed add removes the
                    // smart-object record, but file rows added earlier for it are left alone.
                    if (!file.AddedToTable)
                    {
                        if (sofTbl != null && !file.AddToTableIfNeeded(sofTbl))
                        {
                            if (_sourceTbl != null) _sourceTbl.Delete(_smObjRec.Stamp);
                            return false;
                        }
                    }
                    ProgressHelpers.SetValue(prog, ++i);
                }
            }
            finally { ProgressHelpers.End(prog); }

            return true;
        }

        /// <summary>
        /// A file-based object rewrites its header file, unencrypted, in SourcePath. A table object
        /// re-serialises its properties and updates its record. If the record no longer exists
        /// under its stamp, that counts as success. With neither a path nor a table, it returns
        /// false.
        /// </summary>
        public bool UpdateHeaderProperties()
        {
            if (SourcePath != null)
            {
                return DumpHeader(SourcePath, false);
            }

            if (_sourceTbl != null)
            {
                PropertyChangesToRecord();
                string stamp = Record.Stamp;
                if (stamp == null) return false;
                // Update is attempted only when the stamp still exists; a removed record is not
                // recreated.
                return !_sourceTbl.Exists(stamp) || _sourceTbl.Update(stamp, Record);
            }

            return false;
        }

        /// <summary>
        /// Succeeds trivially when the object has no table or no stamp; otherwise it reports
        /// whether the table delete succeeded.
        /// </summary>
        public bool DeleteFromTable()
        {
            if (_sourceTbl == null) return true;
            return _smObjRec.Stamp == null || _sourceTbl.Delete(_smObjRec.Stamp);
        }

        /// <summary>
        /// Writes the header and every attachment into dir under one base name, stamps them with
        /// the stored times, and records their paths in the static restore state. Stored
        /// attachments are copied from their file-system location; others are written from their
        /// content.
        /// </summary>
        public FileStream[] Dump([NotNull]string dir, [NotNull]ICoreTables coreTables)
        {
            DirectoryInfo outputDir = new DirectoryInfo(dir);
            // A new base name is generated when none exists or when any file in dir already uses
            // this one with any extension. This keeps existing files in the folder from being
            // overwritten.
            if (_filename == null || outputDir.EnumerateFiles(_filename + ".*").Any())
            {
                GenerateFileName(dir);
            }
            string filenameHeader = Path.Combine(dir, GetHeaderFilename());
            // Set before the header is written, so Cleanup and CleanupDumpAndRestore can find this
            // dump by its header path.
            LastRestoredHeader = filenameHeader;

            List<FileStream> returnValue = new List<FileStream>();
            FileStream stream = new FileStream(filenameHeader, FileMode.Create);
            try
            {
                WriteHeader(stream);
                returnValue.Add(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }

            FileInfo file = new FileInfo(filenameHeader);
            // The header's modification time becomes the record's time, or the current time when
            // the record has none.
            file.LastWriteTime = (_smObjRec.DateTime == null) ? DateTime.Now : _smObjRec.DateTime.DateTime;

            // The restore list is emptied before the attachments are written, so it holds only
            // this dump's files.
            LastRestoredFiles.Clear();
            foreach (AttachedFile attachedFile in _files)
            {
                // Each attachment gets the header's base name with its own extension:
                // "0A0B0C0D.HDR" becomes "0A0B0C0D.ESX". The variable always keeps the latest
                // path, so each iteration swaps only the extension.
                filenameHeader = Path.ChangeExtension(filenameHeader, attachedFile.Extension);

                if (attachedFile.IsStoredOnFileSystem())
                {
                    string filename = SmartObjectRecord.GetMILFileName(attachedFile.Stamp, attachedFile.Extension, coreTables.Instance);
                    // The copy is skipped when the stored file already is the target path
                    // (compared ignoring case); copying a file onto itself would fail.
                    if (File.Exists(filename) && filenameHeader.ToLower() != filename.ToLower())
                    {
                        File.Copy(filename, filenameHeader, true);
                    }
                }
                else
                {
                    // The content is read without the flag that GetContent(true) uses elsewhere,
                    // and is written to disk as returned.
                    byte[] content = attachedFile.GetContent(false);
                    if (content != null)
                    {
                        FileStream fileStream = new FileStream(filenameHeader, FileMode.Create);
                        try
                        {
                            fileStream.Write(content, 0, content.Length);
                        }
                        finally
                        {
                            if (fileStream != null)
                            {
                                fileStream.Dispose();
                            }
                        }
                    }
                }

                if (filenameHeader != null)
                {
                    file = new FileInfo(filenameHeader);
                    file.CreationTime = attachedFile.Created.DateTime;
                    file.LastAccessTime = attachedFile.Accessed.DateTime;
                    file.LastWriteTime = attachedFile.Modified.DateTime;
                    LastRestoredFiles.Add(filenameHeader);
                }
            }
            return returnValue.ToArray();
        }

        /// <summary>
        /// Returns the unencrypted header bytes. Size calculations, AddToProgramUpdatesTable and
        /// CreateZip all use this.
        /// </summary>
        public byte[] DumpHeader()
        {
            return DumpHeader(false);
        }

        /// <summary>
        /// Serialises the header into memory, optionally passes it through AES, and returns the
        /// resulting bytes.
        /// </summary>
        public byte[] DumpHeader(bool encrypt)
        {
            MemoryStream memoryStream = new MemoryStream();
            WriteHeader(memoryStream);

            // When encryption is requested, the plain stream is closed and replaced by the
            // encrypted one before the bytes are taken.
            if (encrypt)
            {
                AESImplementation aesEncryption = new AESImplementation();
                MemoryStream encryptedStream = new MemoryStream();
                aesEncryption.Encrypt(memoryStream, encryptedStream);
                memoryStream.Close();
                memoryStream = encryptedStream;
            }

            byte[] returnValue = memoryStream.ToArray();
            memoryStream.Close();
            return returnValue;
        }

        /// <summary>
        /// Writes &lt;base&gt;.HDR into dir, replacing any existing file. Any exception, including
        /// one from encryption, gives false; LastRestoredHeader is updated only on success.
        /// </summary>
        public bool DumpHeader([NotNull]string dir, bool encrypt)
        {
            try
            {
                string filenameHeader = Path.Combine(dir, GetHeaderFilename());
                using (FileStream stream = new FileStream(filenameHeader, FileMode.Create))
                {
                    if (encrypt)
                    {
                        using (MemoryStream temp = new MemoryStream())
                        {
                            WriteHeader(temp);
                            // The header is first written to memory, which leaves the position at
                            // the end; rewinding makes the encryptor read the header from its
                            // first byte.
                            temp.Position = 0;
                            EncryptionManager.GetEncryptor(EncryptionType.AES).Encrypt(temp, stream);
                        }
                    }
                    else
                    {
                        WriteHeader(stream);
                    }
                }
                // Recorded so that a later Cleanup with this path clears the restore state.
                LastRestoredHeader = filenameHeader;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The display name comes from the type and the properties through
        /// SmartObjectSelectionItem.
        /// </summary>
        public string GetDisplayName()
        {
            return SmartObjectSelectionItem.GetDisplayName(_smObjRec.Type, Properties);
        }

        /// <summary>
        /// Stores the object directly in the inbox. It gets a new stamp, box "I" and directory
        /// INBOX, with sending off, and Size is recomputed from scratch. Unlike Create, there is no
        /// placeholder record and no rollback. The rows are written only when a file table is
        /// available.
        /// </summary>
        public void Import(ICoreTables coreTables)
        {
            if (IsReallyUnknown) return;

            ISmartObject soTbl = coreTables == null ? null : coreTables.SmartObject;
            ISmartObjectFile sofTbl = coreTables == null ? null : coreTables.SmartObjectFile;

            // The new stamp must be assigned to every attachment before the table rows are
            // written, because file rows are keyed by it.
            _smObjRec.Stamp = GenerateStamp(soTbl);
            _smObjRec.Auto = Properties[PropertyID.Automatic] != null;
            _smObjRec.Box = "I";
            _smObjRec.DateTime = new XWDateTime(true, SaveFormat.DateTime);
            _smObjRec.Send = false;
            _smObjRec.Directory = DIRECTORY_INBOX;
            // The attachments take on the new stamp, replacing any stamp they came with.
            foreach (AttachedFile file in _files)
            {
                file.Stamp = _smObjRec.Stamp;
            }
            _smObjRec.Properties = Properties.ToString();
            // Here Size is assigned rather than added to, so an earlier value on the record is
            // discarded.
            _smObjRec.Size = DumpHeader().Length;
            foreach (AttachedFile file in _files)
            {
                _smObjRec.Size += file.Size;
            }
            _smObjRec.To = string.Join(";", _recipients.ToArray());
            // Both tables come from the same coreTables. When it is null, nothing is written and
            // the record exists only in memory.
            if (sofTbl != null)
            {
                soTbl.Add(_smObjRec);
                foreach (AttachedFile file in Files)
                {
                    file.AddToTableIfNeeded(sofTbl);
                }
            }
        }

        /// <summary>
        /// Parses a downloaded header. It is decrypted first when the stream is detected as AES.
        /// The header's file lines only describe attachments; no files are read from disk. The
        /// record's time becomes the download's write time.
        /// </summary>
        public void ReadDownloadedHeader([NotNull]Stream stream, long createTime, long accessTime, long writeTime)
        {
            // Encrypted headers are decrypted into memory because ParseHeader reads from position
            // 0 of the stream it is given.
            if (EncryptionManager.IsAESEncrypted(stream))
            {
                AESImplementation aesEncryption = new AESImplementation();
                using (MemoryStream fileStream = new MemoryStream())
                {
                    aesEncryption.Decrypt(stream, fileStream);
                    ParseHeader(fileStream, true);
                }
            }
            else
            {
                ParseHeader(stream, true);
            }
            // Of the three times, only writeTime is used for the record.
            _smObjRec.DateTime = FileTimeToDateTime(writeTime);
        }

        /// <summary>
        /// DateTime.FromFileTime throws for negative or out-of-range FILETIME values. In that case,
        /// the XWDateTime built with true is returned, the same constructor Create and Import use
        /// for a fresh record time.
        /// </summary>
        private static XWDateTime FileTimeToDateTime(long fileTime)
        {
            try { return new XWDateTime(DateTime.FromFileTime(fileTime), SaveFormat.DateTime); }
            catch { return new XWDateTime(true, SaveFormat.DateTime); }
        }

        /// <summary>
        /// The header text is encoded as UTF-8 because ParseHeader reads the stream as UTF-8.
        /// </summary>
        public void ReadDownloadedHeader([NotNull]string header)
        {
            using (MemoryStream textStream = new MemoryStream(Encoding.UTF8.GetBytes(header)))
            {
                ParseHeader(textStream, true);
            }
        }

        /// <summary>
        /// Dumps into path and then restores the attachments in place, decrypted and unzipped,
        /// optionally under their original names. Returns the header path that
        /// CleanupDumpAndRestore takes.
        /// </summary>
        public string DumpAndRestore([NotNull]string path, [NotNull]ICoreTables coreTables, bool originalNames)
        {
            Dump(path, coreTables);
            RestoreFiles(path, path, originalNames);
            return _lastRestoredHeader;
        }

        /// <summary>
        /// First removes the files recorded by the last restore, if headerFile matches it. Then it
        /// deletes every file that shares the header's base name in its folder.
        /// </summary>
        public static void CleanupDumpAndRestore(string headerFile)
        {
            Cleanup(headerFile);
            Delete(headerFile);
        }

        /// <summary>
        /// Each attachment is read from &lt;smartPath&gt;/&lt;base&gt;.&lt;ext&gt;, unzipped if
        /// needed, decrypted, and written to restorePath. Every target path is added to
        /// LastRestoredFiles. A target outside restorePath, or a zip that cannot be read, throws
        /// and stops the remaining files.
        /// </summary>
        private void RestoreFiles([NotNull]string smartPath, [NotNull]string restorePath, bool originalNames)
        {
            LastRestoredFiles.Clear();
            string loadError = null, readError = null;
            foreach (AttachedFile file in _files)
            {
                // The source name follows the layout Dump writes: the header's base name plus the
                // attachment's extension.
                string sourceFile = Path.Combine(smartPath, _filename) + "." + file.Extension;
                // When original names are not wanted, or the original name is empty, the target
                // keeps the dump's name; with smartPath equal to restorePath, that is the source
                // file itself.
                string name = originalNames ? file.OriginalName : string.Empty;
                if (name.Length == 0)
                {
                    name = Path.GetFileNameWithoutExtension(sourceFile) + "." + file.Extension;
                }
                string targetFile = Path.Combine(restorePath, name);
                // Path.Combine keeps only the second path when it is rooted, and ".." parts can
                // climb out of the folder. The check rejects any target that resolves outside
                // restorePath.
                if (!IsInsideFolder(restorePath, targetFile))
                {
                    throw new Exception(string.Format("Could not restore file '{0}'", file.OriginalName));
                }

                Stream input;
                // For zipped files, only the first entry of the archive is used; an empty archive
                // or a read error throws.
                if (file.Zipped)
                {
                    XactZip zip = new XactZip();
                    byte[] content = null;
                    // loadError and readError are filled by the zip helper but are not included in
                    // the thrown message.
                    if (zip.Load(sourceFile, out loadError) && !zip.IsEmpty)
                    {
                        content = zip.ReadFile(0, out readError);
                    }
                    if (content == null)
                    {
                        throw new Exception(string.Format("Could not unzip file '{0}'", file.OriginalName));
                    }
                    input = new MemoryStream(content);
                }
                else
                {
                    input = new FileStream(sourceFile, FileMode.Open, FileAccess.Read);
                }

                // The same decryptor is used for every file, whatever encryption the attachment
                // lists.
                IDecryptor decryptor = EncryptionManager.GetDecryptor();
                // Opening the target with FileMode.Create would truncate the very file being read.
                // So when source and target match, the output goes to a temporary file, the source
                // is deleted, and the temporary file is moved into its place.
                if (sourceFile == targetFile)
                {
                    string tempFile = Path.GetTempFileName();
                    FileStream output = new FileStream(tempFile, FileMode.Create, FileAccess.Write);
                    decryptor.Decrypt(input, output);
                    input.Close();
                    output.Close();
                    File.Delete(sourceFile);
                    File.Move(tempFile, targetFile);
                }
                else
                {
                    FileStream output = new FileStream(targetFile, FileMode.Create, FileAccess.Write);
                    decryptor.Decrypt(input, output);
                    input.Close();
                    output.Close();
                }
                LastRestoredFiles.Add(targetFile);
            }
        }

        /// <summary>
        /// The folder is normalised to a full path ending in one separator, and an empty folder
        /// means the current directory. The trailing separator keeps "C:\out2\a" from counting as
        /// inside "C:\out". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder([NotNull]string folder, [NotNull]string path)
        {
            // Extra separators are trimmed before one is appended, so "C:\out\" and "C:\out" give
            // the same root.
            string root = Path.GetFullPath(folder.Length == 0 ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Does nothing unless filename matches the last restored header (ignoring case). It then
        /// deletes each restored file and resets the shared restore state. The header file itself
        /// is not deleted here.
        /// </summary>
        public static void Cleanup(string filename)
        {
            // Because the state is shared, a call for an older dump leaves the newer dump's
            // restored files alone.
            if (string.Compare(_lastRestoredHeader, filename, StringComparison.CurrentCultureIgnoreCase) != 0) return;

            foreach (string file in _lastRestoredFiles)
            {
                if (file != null)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    {
                        // After a failed delete, ApplicationData.Collect is set and the delete is
                        // tried once more. A second failure is ignored and the loop moves on.
                        ApplicationData.Collect = true;
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception exception)
                        {
                            exception.GetType();
                        }
                    }
                }
            }
            // The state is cleared even if some deletes failed, so those files are no longer
            // tracked.
            _lastRestoredHeader = string.Empty;
            _lastRestoredFiles.Clear();
        }

        /// <summary>
        /// Deletes every file in the header's folder with the same base name and any extension. For
        /// example, "C:\in\0A0B0C0D.HDR" removes "0A0B0C0D.*". It then runs Cleanup for files
        /// restored elsewhere under original names.
        /// </summary>
        public static void Delete(string filename)
        {
            string directory = Path.GetDirectoryName(filename);
            if (directory != null)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(directory);
                // ChangeExtension swaps the extension for "*", giving a pattern that
                // EnumerateFiles matches against the base name.
                string pattern = Path.GetFileName(Path.ChangeExtension(filename, "*"));
                if (pattern != null)
                {
                    foreach (FileInfo file in dirInfo.EnumerateFiles(pattern))
                    {
                        File.Delete(file.FullName);
                    }
                }
            }
            // Cleanup runs after the folder files are gone, and again only when filename is the
            // last restored header.
            Cleanup(filename);
        }

        /// <summary>
        /// Returns the address from IniFileRecord. It is prefixed as "user@address" unless
        /// ignorUser is set or there is no user code.
        /// </summary>
        public static string GetCurrentUsersAddress([NotNull]ICoreState coreState, bool ignorUser = false)
        {
            bool isTemporary;
            string address = IniFileRecord.GetXactNetAddress(coreState.CoreTables, out isTemporary);
            if (ignorUser || coreState.UserCode == null) return address;
            return string.Format("{0}@{1}", coreState.UserCode, address);
        }

        /// <summary>
        /// The asynchronous form of GetCurrentUsersAddress without the ignore flag. onComplete
        /// receives the same "user@address" or bare address once the lookup calls back.
        /// </summary>
        public static void GetCurrentUsersAddressAsync([NotNull]ICoreState coreState, [NotNull]Action<string> onComplete)
        {
            IniFileRecord.GetXactNetAddressAsync(coreState.CoreTables, (address, isTemporary) =>
            {
                if (coreState.UserCode == null)
                {
                    onComplete(address);
                    return;
                }
                onComplete(string.Format("{0}@{1}", coreState.UserCode, address));
            });
        }

        /// <summary>
        /// The name is eight uppercase hex digits taken from the low 32 bits of the current ticks.
        /// For example, a remainder of 305419896 gives "12345678", and the next try is "12345679".
        /// With an output path, the value keeps going up until no file in that folder uses the name
        /// with any extension.
        /// </summary>
        private void GenerateFileName(string outputPath)
        {
            // Ticks are non-negative, so the remainder modulo 2^32 always fits in a uint. The
            // increment wraps from FFFFFFFF to 00000000 because arithmetic is unchecked by
            // default.
            uint node = Convert.ToUInt32(DateTime.Now.Ticks % 4294967296);
            DirectoryInfo outputDir;
            do
            {
                _filename = string.Format("{0:X8}", node++);
                if (outputPath == null) return; // if no output path, assume out scope smartOjbects and don't need to keep trying to find a new file name
                outputDir = new DirectoryInfo(outputPath);
            } while (outputDir.EnumerateFiles(_filename + ".*").Any());
        }

        public const string HeaderExtenstionWithoutDot = "HDR";
        public const string HeaderExtenstionWithDot = ".HDR";
        private static readonly object _obj = new object();
        /// <summary>
        /// The stamp is twelve hex digits taken from the current ticks modulo 2^48. It keeps going
        /// up until a value is found that this process has not issued and, when a table is given,
        /// that the table does not hold. The lock makes parallel calls see and extend the same
        /// issued set one at a time.
        /// </summary>
        private static string GenerateStamp(ISmartObject soTbl)
        {
            string stamp;
            long time;
            lock (_obj)
            {
                time = DateTime.Now.Ticks;
                while (true)
                {
                    // The remainder fits in 48 bits, so "X12" always gives exactly twelve digits,
                    // with leading zeros as needed.
                    stamp = string.Format("{0:X12}", (time++ % 281474976710656));
                    if (!_memoryStamps.Contains(stamp))
                    {
                        _memoryStamps.Add(stamp);
                        // A stamp goes into the issued set before the table check, so one found in
                        // the table is never tried again in this process.
                        if (soTbl == null || !soTbl.Exists(stamp)) break;
                    }
                }
                return stamp;
            }
        }

        /// <summary>
        /// Splits a File value of the form "BASE.EXT,ORIGINAL,FORMAT[,AES|DES][,ZPD]" and reads it
        /// from the end. For example, "0A0B0C0D.ESX,MY,FILE.ESX,ESX,AES,ZPD" gives extension ESX,
        /// zipped, AES, format ESX and original "MYFILE.ESX". Commas inside the original name are
        /// dropped when the parts are joined.
        /// </summary>
        private static void ParseFileInfo([NotNull]string info, out string extension, out string filename, out string original, out string format, out EncryptionType encryption, out bool zipped)
        {
            string[] fileInfo = info.Split(',');
            int last = fileInfo.Length - 1;

            // The extension is the text between the first and second dot of the first field. A
            // first field with no dot throws IndexOutOfRangeException.
            extension = fileInfo[0].Split('.')[1];

            // The optional flags are peeled off from the end, ZPD first and then the encryption
            // mark, which matches the order WriteProperty writes them in.
            if (fileInfo[last] == "ZPD")
            {
                zipped = true;
                last--;
            }
            else
            {
                zipped = false;
            }

            if (fileInfo[last] == "AES")
            {
                encryption = EncryptionType.AES;
                last--;
            }
            else if (fileInfo[last] == "DES")
            {
                encryption = EncryptionType.DES;
                last--;
            }
            else
            {
                encryption = EncryptionType.None;
            }

            // The field left at the end is the format; every field between the name and the format
            // belongs to the original name.
            format = fileInfo[last--];
            // Fields 2 through last are joined with no separator, so a name that contained commas
            // comes back without them.
            original = fileInfo[1];
            for (int i = 2; i <= last; i++)
            {
                original += fileInfo[i];
            }
            filename = fileInfo[0];
        }

        /// <summary>
        /// Reads the header as UTF-8 lines up to the first empty line or the end of the stream. It
        /// fills the sender, recipients, applications, attachments and properties, then resolves
        /// the type and computes the CRC. downloaded decides whether File lines only describe
        /// attachments or load them from the header's folder.
        /// </summary>
        public void ParseHeader([NotNull]Stream stream, bool downloaded)
        {
            // The stream is rewound so that callers can pass a stream they have just written to.
            stream.Position = 0;
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);

            string extensionInfo = string.Empty;
            string attributes = string.Empty;

            // Parsing stops at the first empty line; anything after a blank line is ignored,
            // including in the CRC.
            for (string info = reader.ReadLine(); info != null && !string.IsNullOrEmpty(info); info = reader.ReadLine())
            {
                attributes += info.Trim();
                PropertyID prop = PropertyID.None;
                string value = string.Empty;

                // A property name takes the first 8 characters, and the value starts after the
                // separator at index 8. A line of 8 characters or fewer gets no id and only adds
                // to the CRC text; a 9-character line gives an empty value.
                if (info.Length > 8)
                {
                    prop = Property.GetIDByName(info.Substring(0, 8));
                    value = info.Substring(9);
                }
                switch (prop)
                {
                    case PropertyID.None: break;
                    // The Action value is applied only after all lines are read, because
                    // AssignAttributes needs the Operation property, which may appear later in the
                    // header.
                    case PropertyID.Attributes: extensionInfo = value; break;
                    // The count line is not needed, because the attachment list is built from the
                    // File lines themselves.
                    case PropertyID.Count: break;
                    // Downloaded headers only describe attachments, since their files arrive
                    // separately. Headers read from disk load each file from the header's folder,
                    // which is known only when the stream is a FileStream.
                    case PropertyID.File:
                        if (downloaded) AssignAttachedFileProperties(value);
                        else
                        {
                            // For a MemoryStream there is no folder, so such a File line adds no
                            // attachment.
                            FileStream fileStream = stream as FileStream;
                            if (fileStream == null) break;
                            string directory = Path.GetDirectoryName(fileStream.Name);
                            if (directory == null) break;
                            ReadAttachedFile(directory, value);
                        }
                        break;
                    // The sender is trimmed; other values keep their spacing.
                    case PropertyID.From: Sender = value.Trim(); break;
                    case PropertyID.FromProduct: SourceApplication = value; break;
                    // Each To line adds one recipient, in order, after any already in the list.
                    case PropertyID.To: _recipients.Add(value); break;
                    case PropertyID.ToProduct: DestinationApplication = value; break;

                    default:
                        Properties.Add(new Property(prop, value));
                        break;
                }
            }

            // Applied only after the loop, so the Operation property can be used even when it
            // comes after the Attributes line. An empty value splits into a single field and
            // leaves the type unchanged.
            AssignAttributes(extensionInfo);

            // The CRC covers the concatenated trimmed lines. The remainder after dividing by
            // int.MaxValue is taken, which always fits in an int.
            CRC = (int)(CRCClass.GetCRC(attributes, 0) % 2147483647);
            // For an UpdateDataComplete header with no display name, an inventory record is built
            // from the INI and TXT attachments, and its description is stored as
            // InventoryFilename. When several files have the same format, the last one is used.
            if (_smObjRec.Type == SmartObjectTypeEnum.UpdateDataComplete && GetDisplayName().Length == 0)
            {
                AttachedFile objIni = null, objTxt = null;
                foreach (AttachedFile af in _files)
                {
                    string format = af.Format;

                    if (string.Compare(format, "INI", StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        objIni = af;
                    }

                    if (string.Compare(format, "TXT", StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        objTxt = af;
                    }
                }

                if (objIni != null && objTxt != null)
                {
                    InventoryRecord rec = new InventoryRecord(objIni.GetContent(true), objTxt.GetContent(true));
                    Properties.SetValue(PropertyID.InventoryFilename, rec.Description, true);
                }
            }
        }

        /// <summary>
        /// Fills an attachment entry from a File line without touching disk. The entry is matched
        /// by extension, so an entry created earlier by AttachDownloadedFile is updated rather than
        /// duplicated.
        /// </summary>
        private void AssignAttachedFileProperties([NotNull]string info)
        {
            string extension, filename, original, format;
            EncryptionType encryption;
            bool zipped;

            ParseFileInfo(info, out extension, out filename, out original, out format, out encryption, out zipped);

            // The base file name in the line is not used; only the extension identifies the
            // attachment.
            AttachedFile file = _files[extension];
            if (file == null)
            {
                file = new AttachedFile();
                _files.Add(file);
            }

            file.Extension = extension;
            file.OriginalName = original;
            file.Format = format;
            file.Encryption = encryption;
            file.Zipped = zipped;
        }

        /// <summary>
        /// Parses the record's property string into the list and resolves the type from its
        /// Attributes property, if one exists. Without it, the record's stored type stays as it is.
        /// </summary>
        private void AssignProperties()
        {
            Properties.AddMore(_smObjRec.Properties);
            Property actionProp = Properties[PropertyID.Attributes];
            if ((actionProp != null) && (actionProp.Value) != null)
            {
                AssignAttributes(actionProp.Value);
            }
        }

        /// <summary>
        /// Splits the record's To field on ';'. An empty field gives one empty recipient.
        /// </summary>
        private void AssignRecipients()
        {
            string[] to = _smObjRec.To.Split(';');
            foreach (string temp in to)
            {
                _recipients.Add(temp);
            }
        }

        /// <summary>
        /// The value is "general,specific[,transfer[,duplicate]]", as written by WriteHeader. With
        /// fewer than two fields nothing changes. An unknown type pair sets the type to Unknown and
        /// keeps the raw text as an Attributes property, which stops IsReallyUnknown from being
        /// true.
        /// </summary>
        private void AssignAttributes([NotNull] string attributes)
        {
            string[] attr = attributes.Split(',');
            Property subtype = Properties[PropertyID.Operation];
            // For example, "G,S,REC,OVR" looks up type G/S together with the Operation subtype,
            // then sets Transfer to Record and Duplicate to Overwrite.
            if (attr.Length >= 2)
            {
                TypeInfo info = TypeInfo.GetTypeInfo(attr[0], attr[1], (subtype == null) ? string.Empty : subtype.Value);
                if (info != null)
                {
                    _smObjRec.Type = info.Type;
                }
                else
                {
                    // Keeping the raw attributes lets WriteHeader write them out again among the
                    // properties, so an unknown type is passed on instead of lost.
                    _smObjRec.Type = SmartObjectTypeEnum.Unknown;
                    Properties.Add(new Property(PropertyID.Attributes, attributes));
                }
                // Transfer and duplicate are set only when their fields are present; a two-field
                // value leaves the existing option bits as they are.
                if (attr.Length > 2)
                {
                    Transfer = StringToTransferOption(attr[2]);
                    if (attr.Length > 3) Duplicate = StringToDuplicateOption(attr[3]);
                }
            }
        }

        /// <summary>
        /// Creates an attachment backed by the file named in the header inside dir. AttachedFile
        /// gets only a yes/no encryption flag, not the AES or DES kind.
        /// </summary>
        private void ReadAttachedFile([NotNull] string dir, [NotNull] string info)
        {
            string extension, filename, original, format;
            EncryptionType encryption;
            bool zipped;

            ParseFileInfo(info, out extension, out filename, out original, out format, out encryption, out zipped);

            if (filename != null)
            {
                // The original name is set after construction, taken from the parsed fields.
                AttachedFile file = new AttachedFile(Path.Combine(dir, filename), format, extension, encryption != EncryptionType.None, zipped)
                {
                    OriginalName = original
                };
                _files.Add(file);
            }
        }

        /// <summary>
        /// Opens the header read-only as a FileStream, so ParseHeader can take the folder from its
        /// Name.
        /// </summary>
        private void ReadHeader(string filename)
        {
            FileStream reader = new FileStream(filename, FileMode.Open, FileAccess.Read);
            ParseHeader(reader, false);
            reader.Close();
        }

        /// <summary>
        /// Writes the header lines in a fixed order: From, To, Count, one File line per attachment,
        /// Attributes, the two product lines, then every property. ParseHeader reads exactly this
        /// layout back.
        /// </summary>
        private void WriteHeader([NotNull]Stream stream)
        {
            WriteProperty(stream, PropertyID.From, Sender);
            // With no recipients, a single To line with the default home address is written,
            // matching what Create stores.
            if (_recipients.Count == 0)
            {
                WriteProperty(stream, PropertyID.To, SmartObject.XactNetHome);
            }
            else
            {
                foreach (var to in _recipients)
                {
                    WriteProperty(stream, PropertyID.To, to);
                }
            }
            // The count line is left out when there are no attachments.
            if (_files.Count > 0)
            {
                WriteProperty(stream, PropertyID.Count, _files.Count.ToString());
            }
            foreach (AttachedFile file in _files)
            {
                if (file != null)
                {
                    WriteProperty(stream, file);
                }
            }

            // The type, transfer and duplicate options are re-derived from current state on every
            // write; AssignAttributes reads them back.
            WriteProperty(stream, PropertyID.Attributes, string.Format("{0},{1},{2},{3}", GeneralTypeString, SpecificTypeString, TransferString, DuplicateString));
            // The product lines are written from the record fields only when no property of that
            // id exists, so a product property is not written twice.
            if (Properties[PropertyID.FromProduct] == null)
            {
                WriteProperty(stream, PropertyID.FromProduct, SourceApplication);
            }
            if (Properties[PropertyID.ToProduct] == null)
            {
                WriteProperty(stream, PropertyID.ToProduct, DestinationApplication);
            }

            // Properties follow in list order; repeated ids are each written on their own line.
            foreach (Property prop in Properties)
            {
                WriteProperty(stream, prop.ID, prop.Value);
            }
        }

        /// <summary>
        /// Writes one File line: the attachment's name under the header's base name, its
        /// upper-cased original name, its format, then the optional AES or DES and ZPD marks. This
        /// is the layout ParseFileInfo reads from the end.
        /// </summary>
        private void WriteProperty([NotNull]Stream stream, [NotNull]AttachedFile file)
        {
            List<string> fields = new List<string>();

            fields.Add(Property.GetString(PropertyID.File, FormulateAttachedFileName(file.Extension)));
            // Upper-casing means restored original names come back in upper case.
            fields.Add(file.OriginalName.ToUpper());
            fields.Add(file.Format);

            switch (file.Encryption)
            {
                case EncryptionType.DES: fields.Add("DES"); break;
                case EncryptionType.AES: fields.Add("AES"); break;
                case EncryptionType.None: break;
            }
            if (file.Zipped) fields.Add("ZPD");

            // Lines end in CRLF and are written as UTF-8, like every other header line.
            string info = string.Join(",", fields.ToArray()) + "\r\n";
            byte[] temp = Encoding.UTF8.GetBytes(info);
            stream.Write(temp, 0, temp.Length);
        }

        /// <summary>
        /// Attachment names share the header's base name, for example "0A0B0C0D" plus "ESX" gives
        /// "0A0B0C0D.ESX".
        /// </summary>
        [NotNull]
        protected string FormulateAttachedFileName([CanBeNull]string extension)
        {
            return _filename + "." + extension;
        }

        /// <summary>
        /// Lines with id None are skipped. Every other property becomes its Property.GetString text
        /// plus CRLF, in UTF-8.
        /// </summary>
        private static void WriteProperty([NotNull]Stream stream, PropertyID prop, string value)
        {
            if (prop != PropertyID.None)
            {
                string info = Property.GetString(prop, value) + "\r\n";
                byte[] temp = Encoding.UTF8.GetBytes(info);
                stream.Write(temp, 0, temp.Length);
            }
        }

        /// <summary>
        /// With no table, the method returns true without doing anything. Otherwise it loads the
        /// items of the given types in box and passes them to the list overload; a null list counts
        /// as success.
        /// </summary>
        public static bool DeleteExpired([CanBeNull]ISmartObject soTbl, string box, SmartObjectTypeEnum[] types)
        {
            if (soTbl == null) return true;
            List<SmartObjectSelectionItem> items = soTbl.GetSelectionItems(box, types);
            if (items != null && !DeleteExpired(soTbl, items)) return false;
            return true;
        }

        /// <summary>
        /// Deletes every listed item whose properties carry an expiration time that has passed,
        /// counting failed deletes. Expired items that were deleted, or that had no table or stamp,
        /// are removed from the caller's list. Items that were not expired, and items whose delete
        /// failed, stay in it.
        /// </summary>
        public static bool DeleteExpired([CanBeNull]ISmartObject soTbl, [NotNull]List<SmartObjectSelectionItem> items)
        {
            List<SmartObjectSelectionItem> notExpired = new List<SmartObjectSelectionItem>();
            int problems = 0;
            try
            {
                foreach (SmartObjectSelectionItem item in items)
                {
                    string data = item.Properties, reason;

                    // Each item's property string is parsed into its own list, so a full
                    // SmartObject is never built.
                    if (HasExpired(new PropertyList(data), out reason))
                    {
                        string s = item.Stamp;
                        if (soTbl != null && s != null && !soTbl.Delete(s))
                        {
                            problems++;
                        }
                        else
                        {
                            notExpired.Add(item);
                        }
                    }
                }
                // Removal happens after the loop because changing items while iterating over it
                // would throw.
                if (notExpired.Count > 0)
                {
                    foreach (SmartObjectSelectionItem item in notExpired)
                    {
                        items.Remove(item);
                    }
                }
            }
            catch (Exception exception)
            {
                exception.GetType();
            }
            // An exception stops the scan early, and the list is then left unchanged; only the
            // failed deletes counted so far decide the result.
            return problems == 0;
        }

        /// <summary>
        /// Reads TypeSubtype from the real header and checks whether it starts with "P"
        /// (case-insensitive), so a wrapper reports its embedded header's kind.
        /// </summary>
        internal bool IsProgramUpdate
        {
            get
            {
                string prop = RealHeader.Properties.GetValue(PropertyID.TypeSubtype);
                if (prop.StartsWith("P", StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Fills an inventory record from this object: slot, type, product, Notify status, target,
        /// version, intended profiles, description and instance flags. It adds to the record's
        /// intended profiles rather than replacing them.
        /// </summary>
        public void UpdateInventoryRecord([NotNull]InventoryRecord rec, [CanBeNull]ICoreState coreState)
        {
            // The record is keyed by Slot, which is 0 when the object has none.
            rec.ID = Slot;

            rec.Type = Type;
            rec.Product = DestinationApplication;
            rec.Status = InventoryStatusEnum.Notify;
            rec.Target = IsProgramUpdate ? InventoryTargetEnum.Program : InventoryTargetEnum.Data;

            // The Instance property wins as the version. Otherwise StatusIntendedProfile of the
            // form "a.b" supplies b; for example, "03.7" gives version 7. Other shapes leave the
            // version unchanged.
            string sVersion = Properties.GetValue(PropertyID.Instance);
            if (!string.IsNullOrEmpty(sVersion)) rec.Version = Convert.ToInt32(sVersion);
            else
            {
                // Only a value with exactly one dot gives a version; "03" or "03.7.1" is ignored.
                string strStatusIntended = Properties.GetValue(PropertyID.StatusIntendedProfile);
                if (!string.IsNullOrEmpty(strStatusIntended))
                {
                    string[] sl = strStatusIntended.Split('.');
                    if (sl.Length == 2) rec.Version = Convert.ToInt32(sl[1]);
                }
            }
            // Each carrier profile is added and its excluded form removed. Each excluded profile
            // then adds its excluded form and removes the plain one. Because the second loop runs
            // last, a profile in both lists ends up excluded.
            KeyList intended = rec.IntendedProfiles;
            string[] sprof = this.GetProfiles();
            for (int i = 0; i < sprof.Length; i++)
            {
                string profileToAdd = sprof[i];

                if (!intended.Contains(profileToAdd)) intended.Add(profileToAdd);

                string toRemove = InventoryRecord.ExcludedProfile(profileToAdd);
                if (intended.Contains(toRemove)) intended.Remove(toRemove);
            }

            // InventoryRecord.ExcludedProfile gives the excluded form of a code, and both loops
            // use it to keep only one form of each profile in the list.
            string[] excluded = this.GetExcludedProfiles();
            for (int j = 0; j < excluded.Length; j++)
            {
                string profileToRemove = excluded[j];

                string toAdd = InventoryRecord.ExcludedProfile(profileToRemove);

                if (!intended.Contains(toAdd)) intended.Add(toAdd);

                if (intended.Contains(profileToRemove)) intended.Remove(profileToRemove);
            }

            rec.IntendedProfiles = intended;

            rec.Description = GetDisplayName();

            // Base-instance and instanceless updates are flagged InstanceLess and tied to the core
            // state's base instance, or to 0 without a core state.
            if (IsBaseInstanceUpdate(coreState) || IsInstanceLessUpdate())
            {
                rec.InstanceLess = true;
                rec.Instance = coreState == null ? 0 : coreState.BaseInstance;
            }
        }

        /// <summary>
        /// The fixed set of global types always counts. A UserUpdate counts only when its named
        /// table is a base-instance table, and never without a core state. The type is read from
        /// the real header.
        /// </summary>
        public bool IsBaseInstanceUpdate([CanBeNull]ICoreState coreState)
        {
            switch (RealHeader.Type)
            {
                case SmartObjectTypeEnum.GlobalData:
                case SmartObjectTypeEnum.GlobalDataHistory:
                case SmartObjectTypeEnum.SetupUpdate:
                case SmartObjectTypeEnum.PostDataUpdateProgramUpdate:
                case SmartObjectTypeEnum.UpdateAll:
                case SmartObjectTypeEnum.GlobalPolicy:
                case SmartObjectTypeEnum.InstanceSetupUpdate:
                    return true;
                case SmartObjectTypeEnum.UserUpdate:
                    // The table is found through the TableName property; with no matching table
                    // the is-check is false.
                    if (coreState != null) return GetUpdatingTable(coreState.TableManagerCollection.TableManagers) is IBaseInstanceTable;
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        ///  these types exist in a special area of the PU table called '-1'(Instanceless)
        ///  which may exist in multiple instances
        /// </summary>
        public bool IsInstanceLessUpdate()
        {
            // Reads the real header's type, so a wrapper around a LocalPolicy header counts as
            // instanceless too.
            switch (RealHeader.Type)
            {
                case SmartObjectTypeEnum.LocalPolicy:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Compares the TableName property with each table's full name, ignoring case, and returns
        /// the first match. Null managers, or no match, give null.
        /// </summary>
        [CanBeNull]
        public ITable GetUpdatingTable([CanBeNull]IEnumerable<ITableManager> tableManagers)
        {
            if (tableManagers != null)
            {
                var p = GetPropertyValue(PropertyID.TableName);
                foreach (ITableManager tableManager in tableManagers)
                {
                    foreach (ITable table in tableManager.Tables)
                    {
                        string name = table.GetName(NameStyleEnum.Full);
                        if (string.Compare(name, p, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return table;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing for objects without a slot. Otherwise it builds a fresh record, sets its
        /// status, and tries to add it; when the add fails, it updates the status of the existing
        /// slot instead.
        /// </summary>
        public void UpdateInventoryStatus(InventoryStatusEnum status, [NotNull]ICoreState coreState)
        {
            if (Slot == 0) return;

            InventoryRecord rec = new InventoryRecord();

            UpdateInventoryRecord(rec, coreState);

            rec.Status = status;

            IInventory invTbl = coreState.CoreTables.Inventory;
            if (invTbl != null)
            {
                // A failed Add is taken to mean the slot already has a record, so only its status
                // is changed through UpdateStatus.
                if (!invTbl.Add(rec)) invTbl.UpdateStatus(rec.ID, InventoryStatusEnum.Unknown, rec.Status);
            }
        }

        /// <summary>
        /// Uses the core state's instance, or 0 without one, which leaves the instance out of the
        /// text.
        /// </summary>
        public string GetLogInfo(bool result, bool attempted, string reason, [CanBeNull]ICoreState coreState)
        {
            return GetLogInfo(result, attempted, reason, coreState == null ? 0 : coreState.Instance);
        }
        /// <summary>
        /// Builds one log line. For example: "SmartObject failed: instance: '3' file: '0A0B0C0D'
        /// type: '…' name: '…' slot: '12' reason: '…'". The instance and slot appear only when
        /// non-zero, and the reason only when non-empty.
        /// </summary>
        public string GetLogInfo(bool result, bool attempted, string reason, int instance)
        {
            StringBuilder returnValue = new StringBuilder();
            returnValue.AppendFormat("SmartObject {0}:", attempted ? (result ? "succeeded" : "failed") : "skipped");
            if (instance != 0)
            {
                returnValue.AppendFormat(" instance: '{0}'", instance);
            }

            string temp = Filename;
            // When the file name is only the record stamp, the first attachment's original name
            // (lower-cased, without extension) is shown instead.
            if (string.Compare(temp, _smObjRec.Stamp, StringComparison.InvariantCultureIgnoreCase) == 0 && Files.Count != 0)
            {
                temp = Path.GetFileNameWithoutExtension(Files[0].OriginalName.ToLower());
            }
            returnValue.AppendFormat(" file: '{0}'", temp);

            returnValue.AppendFormat(" type: '{0}'", TypeString);
            returnValue.AppendFormat(" name: '{0}'", GetDisplayName());
            int slot = Slot;
            if (slot != 0)
            {
                returnValue.AppendFormat(" slot: '{0}'", slot);
            }
            if (!string.IsNullOrEmpty(reason))
            {
                // Trailing newlines are removed because the NeedToProcess checks end each reason
                // with "\n".
                returnValue.AppendFormat(" reason: '{0}'", reason.TrimEnd('\n'));
            }

            return returnValue.ToString();
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first that fails, which leaves its
        /// text in reason. The temporary-slot check runs first because it may change Slot, which
        /// the date check's RecordSlot then uses.
        /// </summary>
        public bool NeedToProcess([NotNull]ICoreState coreState, ref string reason)
        {
            ICoreTables coreTables = coreState.CoreTables;
            // This check also returns false after it has moved a temporary slot to the current
            // one, without adding a reason.
            if (!NeedToProcessTemporarySlot(coreTables, ref reason)) return false;

            if (!NeedToProcessCompanyType(coreState, ref reason)) return false;

            if (!NeedToProcessDate(coreState, ref reason)) return false;
            if (!NeedToProcessProfiles(coreState, ref reason)) return false;

            // The expiry check is the same one DeleteExpired uses, and its reason text is added
            // with a newline.
            string expires;
            if (HasExpired(Properties, out expires))
            {
                reason += expires + "\n";
                return false;
            }

            if (!NeedToProcessSuiteID(coreState, ref reason)) return false;
            return true;
        }

        /// <summary>
        /// Reads CompanyTypes as a comma list of integers, where a negative entry excludes that
        /// company type. The scan stops at the first entry equal to the company type or its
        /// negative. For example, for company 4: "3,5" is rejected, "-4" is rejected, "-2" is
        /// accepted. Entries that are not numbers are skipped.
        /// </summary>
        public bool NeedToProcessCompanyType([NotNull]ICoreState coreState, ref string reason)
        {
            bool result = true;
            string cType = Properties.GetValue(PropertyID.CompanyTypes);
            if (!string.IsNullOrEmpty(cType))
            {
                int coType = (int)coreState.CompanyType;
                bool foundNegCompany = false, foundPosCompany = false, foundAnyNegatives = false;
                // foundAnyNegatives only reflects entries read before the scan stops, so a
                // negative entry after a positive match is not seen.
                foreach (string str in cType.Split(','))
                {
                    try
                    {
                        int type = Convert.ToInt32(str);
                        if (type < 0) foundAnyNegatives = true;
                        if (type == 0 - coType)
                        {
                            foundNegCompany = true;
                            break;
                        }
                        if (type == coType)
                        {
                            foundPosCompany = true;
                            break;
                        }
                    }
                    catch { }
                }
                // A list with negatives rejects only the excluded types, while a list of only
                // positives accepts only the listed types.
                if ((foundAnyNegatives && foundNegCompany) ||
                    (!foundAnyNegatives && !foundPosCompany))
                {
                    reason += string.Format("Company Type {0} not in list ({1})", coType, cType) + "\n";
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks that every plain item is in allItems and that no "-"-prefixed item is. For
        /// example, with all {1,2} and find {1,-2,3}, notFound is [3] and found is [2], so the
        /// result is false. Found items are reported without their "-" prefix.
        /// </summary>
        public static bool ListContainsEvery([NotNull]SysDictionary<string> allItems, [NotNull]SysDictionary<string> itemsToFind, out List<string> notFound, out List<string> found)
        {
            notFound = new List<string>();
            found = new List<string>();
            foreach (string itf in itemsToFind)
            {
                // A "-" entry names an item that must not be present; finding it counts against
                // the match.
                if (itf.StartsWith("-"))
                {
                    string itfx = itf.Substring(1);
                    if (allItems.Contains(itfx))
                    {
                        found.Add(itfx);
                    }
                }
                else if (!allItems.Contains(itf))
                {
                    notFound.Add(itf);
                }
            }
            return found.Count == 0 && notFound.Count == 0;
        }


        /// <summary>
        /// Compares the comma list in SuiteIDs with the profile IDs of the installed profile
        /// records, using ListContainsEvery. The reason names the IDs that are missing and the
        /// excluded IDs that are installed. With no SuiteIDs, the check passes.
        /// </summary>
        public bool NeedToProcessSuiteID([NotNull]ICoreState coreState, ref string reason)
        {
            string id = Properties.GetValue(PropertyID.SuiteIDs);
            if (!string.IsNullOrEmpty(id))
            {
                SysDictionary<string> items = new SysDictionary<string>();
                // Duplicate profile IDs are collapsed by AddIfNotExists before the comparison.
                IEnumerable<JoinedProfileRecord> allProfiles = coreState.CoreTables.GetInstalledProfileRecs(ApplicationEnum.Unknown, false, true/*factory*/, true);
                if (allProfiles != null) foreach (JoinedProfileRecord rec in allProfiles) items.AddIfNotExists(rec.Profile.ID.ToString());

                SysDictionary<string> dict = new SysDictionary<string>();
                foreach (string idItem in id.Split(',')) dict.AddIfNotExists(idItem);

                List<string> notFound, found;
                // The suite list is deduplicated the same way, so repeated IDs are neither missing
                // nor found twice.
                if (!ListContainsEvery(items, dict, out notFound, out found))
                {
                    string notFoundString = string.Empty;
                    if (notFound.Count > 0) notFoundString += string.Format("'{0}' not installed", string.Join(",", notFound));
                    if (found.Count > 0)
                    {
                        if (notFoundString.Length > 0) notFoundString += ", ";
                        notFoundString += string.Format("'{0}' installed", string.Join(",", found));
                    }
                    reason += string.Format("Suite IDs don't match.  {0}\n", notFoundString);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The cache key combines the global data identity with its base instance, joined by "|".
        /// </summary>
        private static string GetGlobaDataIdentity([NotNull]ICoreTables coreTables)
        {
            return coreTables.GlobalData.Identity + "|" + coreTables.GlobalData.BaseInstance;
        }

        /// <summary>
        /// Shared across all instances: the earliest date allowed for data updates, plus the key it
        /// was loaded under.
        /// </summary>
        private static XWDateTime _earliestAllowedCache;
        private static string _globalDataIdentity;
        /// <summary>
        /// Returns null without core tables. A change of key drops the cached value. A value is
        /// cached only when the lookup succeeds, so a failed lookup is tried again on the next
        /// call.
        /// </summary>
        private static XWDateTime GetEarliestDataUpdateDate([CanBeNull]ICoreTables coreTables)
        {
            if (coreTables == null) return null;
            string globalDataIdentity = GetGlobaDataIdentity(coreTables);
            if (_globalDataIdentity != globalDataIdentity)
            {
                _earliestAllowedCache = null;
            }
            string textValue;
            XactDoc binaryValue;
            if (_earliestAllowedCache == null
                && coreTables.GlobalData.Get(GlobalDataType.EarliestDataUpdate, string.Empty, out textValue, out binaryValue))
            {
                _earliestAllowedCache = XWDateTime.FromDb(textValue);
                _globalDataIdentity = globalDataIdentity;
            }

            return _earliestAllowedCache;
        }

        /// <summary>
        /// Applies only to objects whose TypeSubtype starts with "D". An 8-character Code is read
        /// as yyyyMMdd, and an update older than the earliest allowed date is rejected. The slot is
        /// then recorded as done, so it is not offered again.
        /// </summary>
        public bool NeedToProcessDate(ICoreState coreState, ref string reason)
        {
            string pric = Properties.GetValue(PropertyID.TypeSubtype);
            // Every other subtype passes without any date check.
            if (!pric.ToUpper().StartsWith("D")) return true;

            bool result = true;
            string code = Properties.GetValue(PropertyID.Code);
            // A Code of any other length passes. Non-numeric digits in an 8-character code make
            // Convert.ToInt32 throw.
            if (code.Length == 8)
            {
                XWDateTime date = new XWDateTime(Convert.ToInt32(code.Substring(0, 4)), Convert.ToInt32(code.Substring(4, 2)), Convert.ToInt32(code.Substring(6, 2)));

                XWDateTime earliest = GetEarliestDataUpdateDate(coreState == null ? null : coreState.CoreTables);
                if (earliest != null && !earliest.IsEmpty && date < earliest)
                {
                    reason += string.Format("header {0} < earliest {1}", date, earliest) + "\n";
                    result = false;
                    // A rejected update still marks all its profiles complete in inventory through
                    // UpdateInventory.
                    RecordSlot(coreState);
                }
            }
            return result;
        }

        /// <summary>
        /// Treats every carrier profile as succeeded and records the slot through UpdateInventory.
        /// Any failure reason from that call is discarded.
        /// </summary>
        private void RecordSlot(ICoreState coreState)
        {
            List<string> succeeded = new List<string>();
            AllProfilesSucceeded(succeeded);

            string reason = null;
            UpdateInventory(succeeded, true, coreState, ref reason);
        }

        /// <summary>
        /// The current state is "on" when the Automatic value starts with "Y". With no change, it
        /// returns true without writing. Otherwise it removes or sets the property and saves
        /// through UpdateHeaderProperties.
        /// </summary>
        public bool SetAutomatic(bool on)
        {
            string PropertyValue = Properties.GetValue(PropertyID.Automatic);
            // Only the first letter is compared, ignoring case, so "yes" and "Y" both read as on.
            bool isOn = PropertyValue.StartsWith("Y", StringComparison.CurrentCultureIgnoreCase);

            if (on == isOn)
            {
                return true;
            }

            if (isOn)
            {
                Properties.Remove(PropertyID.Automatic);
            }
            else
            {
                Properties.SetValue(PropertyID.Automatic, "Yes", true);
            }

            // The result reports whether the header file or table record was updated.
            return UpdateHeaderProperties();
        }

        /// <summary>
        /// Appends each carrier profile not already in the list, keeping the list free of
        /// duplicates.
        /// </summary>
        private void AllProfilesSucceeded([NotNull]List<string> succeededProfiles)
        {
            string[] sp = this.GetProfiles();
            for (int i = 0; i < sp.Length; i++)
            {
                string oneProfile = sp[i];
                if (!succeededProfiles.Contains(oneProfile))
                {
                    succeededProfiles.Add(oneProfile);
                }
            }
        }

        /// <summary>
        /// Records a succeeded update in inventory. It loads or creates the slot's record, adds the
        /// succeeded profiles as completed, saves it, moves its status to Downloaded or Accepted,
        /// and adds the data update to the program updates table. Failed updates, slot 0 and
        /// UpdateDataComplete return true without doing anything.
        /// </summary>
        public bool UpdateInventory([NotNull]List<string> succeededProfiles, bool succeeded, [CanBeNull]ICoreState coreState, ref string reason)
        {
            if (!succeeded) return true;

            int slot = Slot;
            // UpdateDataComplete objects are never recorded here under their own slot.
            if (slot == 0 || Type == SmartObjectTypeEnum.UpdateDataComplete) return true;

            // Without a core state the inventory table is null, and the method returns before
            // coreState is used further down.
            IInventory invTbl = coreState == null ? null : coreState.CoreTables.Inventory;
            InventoryRecord rec = null;

            bool haveRec = invTbl != null && invTbl.Get(slot, out rec);
            if (!haveRec || rec == null) rec = new InventoryRecord();

            UpdateInventoryRecord(rec, coreState);

            foreach (string profileToUpdate in succeededProfiles)
            {
                rec.CompletedProfiles.AddIfNotExists(profileToUpdate);
            }

            // The record is filled even when there is no table, but it is only stored when one
            // exists.
            if (invTbl == null) return true;

            if (haveRec)
            {
                if (!invTbl.Update(rec.ID, rec))
                {
                    reason = RS.COULD_NOT_UPDATE_INVENTORY_TABLE + "\n";
                    return false;
                }
            }
            else
            {
                if (!invTbl.Add(rec))
                {
                    reason = RS.COULD_NOT_ADD_TO_INVENTORY_TABLE + "\n";
                    return false;
                }
            }

            // Program updates end as Downloaded, and others as Accepted.
            if (rec.Target == InventoryTargetEnum.Program)
            {
                // The status is moved from Unknown to the final state for this slot; UpdateStatus
                // decides what happens when the current status differs.
                if (!invTbl.UpdateStatus(slot, InventoryStatusEnum.Unknown, InventoryStatusEnum.Downloaded))
                {
                    reason = RS.COULD_NOT_UPDATE_INVENTORY_STATUS + "\n";
                    return false;
                }
            }
            else
            {
                if (!invTbl.UpdateStatus(slot, InventoryStatusEnum.Unknown, InventoryStatusEnum.Accepted))
                {
                    reason = RS.COULD_NOT_UPDATE_INVENTORY_STATUS + "\n";
                    return false;
                }
            }
            // Always asks for the Data type; AddToProgramUpdatesTable then checks whether this
            // object needs a data entry at all.
            return AddToProgramUpdatesTable(ProgramUpdateTypeEnum.Data, coreState.CoreTables, ref reason);
        }

        /// <summary>
        /// Stores the header and every attachment as documents under the type and slot, unless an
        /// entry already exists. EnumUpdate is always refused. Data entries are stored only when
        /// NeedsToAddDataUpdateToProgramUpdatesTable agrees. A missing slot fails, and null core
        /// tables count as success.
        /// </summary>
        public bool AddToProgramUpdatesTable(ProgramUpdateTypeEnum type, ICoreTables coreTables, ref string reason)
        {
            if (type == ProgramUpdateTypeEnum.EnumUpdate)
            {
                reason += RS.COULD_NOT_ADD_PROGRAM_UPDATE + "\n";
                return false;
            }
            // Data updates that do not qualify are skipped with success, so UpdateInventory still
            // returns true for them.
            if (type == ProgramUpdateTypeEnum.Data && !NeedsToAddDataUpdateToProgramUpdatesTable()) return true;

            int slot = Slot;
            if (slot == 0)
            {
                reason += RS.SMART_OBJECT_MISSING_SLOT_NUMBER + "\n";
                return false;
            }

            // An existing entry for the type and slot is kept as it is, so calling this again does
            // not change stored content.
            if (coreTables != null && !coreTables.ProgramUpdate.Exists(type, slot))
            {
                ProgramUpdatesDoc ds = new ProgramUpdatesDoc();

                ProgramUpdateDoc doc = new ProgramUpdateDoc()
                {
                    Filename = Filename + HeaderExtenstionWithDot,
                    LastModified = _smObjRec.DateTime ?? new XWDateTime(true, SaveFormat.DateTime)
                };
                // The header document holds the unencrypted header bytes under "<base>.HDR", the
                // name ChangeSlot looks for.
                doc.SetBytes(DumpHeader(), HeaderExtenstionWithoutDot);
                ds.Add(doc);

                // Each attachment is stored under the same base name with its extension, along
                // with its modified time.
                foreach (AttachedFile file in Files)
                {
                    doc = new ProgramUpdateDoc()
                    {
                        Filename = Filename + "." + file.Extension,
                        LastModified = file.Modified
                    };
                    doc.SetBytes(file.GetContent(true), file.Extension);
                    ds.Add(doc);
                }

                if (!coreTables.ProgramUpdate.Add(type, slot, ds))
                {
                    reason += RS.COULD_NOT_ADD_PROGRAM_UPDATE + "\n";
                    return false;
                }
            }

            return true;
        }
        /// <returns>Whether or not we should add a data content update based on the version and form of the smart object</returns>
        private bool NeedsToAddDataUpdateToProgramUpdatesTable()
        {
            // Types that InventorySelectionItem.OnlyOneOfThisType accepts never get a data entry.
            if (InventorySelectionItem.OnlyOneOfThisType(Type))
            {
                return false;
            }
            string type = Properties.GetValue(PropertyID.TypeSubtype);
            if (!type.StartsWith("D", StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }

            // Without any Version properties there is no version range to check, and the answer is
            // no.
            string[] versionRange = GetVersions();
            if (versionRange.Length == 0)
            {
                return false;
            }

            bool success = false;
            // Only a version value containing "-above" (any case) qualifies the update for
            // storage.
            foreach (string range in versionRange)
            {
                if (range.ToLower().Contains("-above")) { success = true; break; }
            }

            if (!success)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only for one build product in one online mode. NeedToProcessProfiles then accepts
        /// profile records even when they have expired.
        /// </summary>
        public static bool AllowExpiredProfiles { get { return BuildType.Product == BuildProductEnum.LordeVex && BuildType.Online == BuildOnlineEnum.XWare; } }

        /// <summary>
        /// True only in that same build and only for the listed instance numbers; everywhere else
        /// it is false.
        /// </summary>
        public static bool IsOnlineBaseInstance([CanBeNull]ICoreTables coreTables)
        {
            if (BuildType.Product == BuildProductEnum.LordeVex && BuildType.Online == BuildOnlineEnum.XWare)
            {
                if (coreTables != null)
                {
                    int instance = coreTables.Instance;
                    if (instance == -800 ||
                        instance == -100 ||
                        instance == 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts the update when at least one installed, valid profile code other than "00" is
        /// targeted. No carrier profiles, or the carrier "00", targets all of them; an excluded
        /// "00" excludes all. For example, with installed 01 and 02, carriers [02] and no
        /// exclusions, the count is 1, so the update is accepted.
        /// </summary>
        public bool NeedToProcessProfiles([CanBeNull]ICoreState coreState, ref string reason)
        {
            ICoreTables coreTables = coreState == null ? null : coreState.CoreTables;
            // Online base instances and types that carry no profiles skip the profile test
            // entirely.
            if (IsOnlineBaseInstance(coreTables) || IsTypeProfileLess(false, coreState)) return true;

            List<string> profiles = new List<string>();
            // Without core tables there are no installed profiles, the count stays 0, and the
            // update is rejected.
            IEnumerable<JoinedProfileRecord> recs = coreTables == null ? null : coreTables.GetInstalledProfileRecs(ApplicationEnum.Proxy, false, false, false);
            if (recs != null)
            {
                foreach (JoinedProfileRecord joined in recs)
                {
                    if (joined.IsValid(!AllowExpiredProfiles)) profiles.Add(joined.Profile.Code);
                }
            }

            int count = 0;
            string[] thisProfiles = this.GetProfiles();
            // Installed profile "00" is never counted.
            foreach (string profile in profiles)
            {
                if (profile == "00") continue;
                bool result = true;
                // With no carrier profiles at all, every installed profile counts as targeted.
                if (thisProfiles.Length > 0)
                {
                    result = false;
                    foreach (string thisProfile in thisProfiles)
                    {
                        if (thisProfile == "00" || thisProfile == profile)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                // Exclusions are checked only for targeted profiles; a match with an excluded code
                // or "00" drops the profile.
                if (result)
                {
                    string[] excluded = this.GetExcludedProfiles();
                    foreach (string excProfile in excluded)
                    {
                        if (excProfile == "00" || excProfile == profile)
                        {
                            result = false;
                            break;
                        }
                    }
                }

                if (result) ++count;
            }

            // The reason is added only when no installed profile remains.
            if (count == 0)
            {
                reason += "None of the installed profiles need this update\n";
                return false;
            }
            return true;
        }

        /// <summary>
        /// True for types that do not target profiles. Price lists and combined vendor updates
        /// count only when considerPricelistsProfileless is set. User, user-profile and profile
        /// updates count when they have no carriers and go to the Service application.
        /// </summary>
        public bool IsTypeProfileLess(bool considerPricelistsProfileless, [CanBeNull]ICoreState coreState)
        {
            switch (Type)
            {
                case SmartObjectTypeEnum.MappingDataRequest:
                case SmartObjectTypeEnum.RemoteDataRequest:
                case SmartObjectTypeEnum.ReportRequest:
                case SmartObjectTypeEnum.PriceListRequest:
                case SmartObjectTypeEnum.SharedQueueUpdate:
                case SmartObjectTypeEnum.DownloadTransactionsRequest:
                case SmartObjectTypeEnum.EffectiveDataRequest:
                case SmartObjectTypeEnum.ManualTransactionsRequest:
                case SmartObjectTypeEnum.GlobalDataHistory:
                case SmartObjectTypeEnum.ManualUpdateAllTransactionsRequest:
                case SmartObjectTypeEnum.UpdateAllTransactionsRequest:
                case SmartObjectTypeEnum.SetupUpdate:
                case SmartObjectTypeEnum.UpdateTransactionsRequest:
                case SmartObjectTypeEnum.PostDataUpdateProgramUpdate:
                case SmartObjectTypeEnum.UpgradeTransactionsRequest:
                case SmartObjectTypeEnum.PowerPadPostingTransaction:
                case SmartObjectTypeEnum.PowerPadPhotoTransaction:
                case SmartObjectTypeEnum.DeviceRegistration:
                case SmartObjectTypeEnum.DeviceDataRequest:
                case SmartObjectTypeEnum.DeviceDataUpdate:
                case SmartObjectTypeEnum.UpdateAll:
                case SmartObjectTypeEnum.GlobalPolicy:
                case SmartObjectTypeEnum.InstanceSetupUpdate:
                case SmartObjectTypeEnum.LogRequest:
                case SmartObjectTypeEnum.DiagnosticRequest:
                case SmartObjectTypeEnum.AssetDataRequest:
                case SmartObjectTypeEnum.AssetDataUpdate:
                case SmartObjectTypeEnum.AssetHistoryRequest:
                case SmartObjectTypeEnum.DataProvMarketplaceUsage:
                    return true;
                // The caller decides for these two types, so the same object can be profileless
                // for one check and not another.
                case SmartObjectTypeEnum.PriceList:
                case SmartObjectTypeEnum.CombinedVendorUpdate:
                    return considerPricelistsProfileless;
                // A UserUpdate that is not covered by the no-carrier Service rule depends on the
                // kind of table it updates, which needs coreState.
                case SmartObjectTypeEnum.UserUpdate:
                case SmartObjectTypeEnum.UserProfileUpdate:
                case SmartObjectTypeEnum.ProfileUpdate:
                    // The Service check compares against the data name ApplicationData gives for
                    // Service, the same form stored in DestinationApplication.
                    if (this.GetProfiles().Length == 0 && DestinationApplication == ApplicationData.ApplicationToDataName(ApplicationEnum.Service))
                    {
                        return true;
                    }
                    if (Type == SmartObjectTypeEnum.UserUpdate)
                    {
                        ITable pu = GetUpdatingTable(coreState.TableManagerCollection.TableManagers);
                        return !(pu is Core.Interface.ITables.IBaseProfileTable);/*everything below a base is considered a profile; everything above a base is considered global*/
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads TemporarySlot from the real header; a missing, non-numeric or zero value means
        /// there is nothing to check. When it matches the current slot, a slot map entry may
        /// renumber this object. Otherwise the stored data moves from the temporary slot to the
        /// current one. A completed move returns false.
        /// </summary>
        public bool NeedToProcessTemporarySlot([CanBeNull]ICoreTables coreTables, ref string reason)
        {
            // The real header is used, so an UpdateDataComplete wrapper checks the temporary slot
            // of its embedded header.
            string strTemp = RealHeader.Properties.GetValue(PropertyID.TemporarySlot);
            if (string.IsNullOrEmpty(strTemp)) return true;
            int iTemp;
            // Text that does not parse is treated as having no temporary slot, not as an error.
            if (!int.TryParse(strTemp, out iTemp)) return true;
            if (iTemp == 0) return true;

            int iCur = Slot;
            string testSlot;
            XactDoc invalidIntended;

            // When the slot is still the temporary one, the slot map can hold the real number
            // recorded by an earlier move. If it does, that number becomes this object's Slot.
            if (iTemp == iCur)
            {
                //see if the other computer has switched our number
                if (coreTables != null && coreTables.InstanceData.Get(InstanceDataType.SlotMap, iTemp.ToString(), out testSlot, out invalidIntended)
                    && int.TryParse(testSlot, out iCur))
                {
                    Slot = iCur;
                }
                return true;
            }
            // A non-positive current slot has no real slot to move to, so the object proceeds
            // unchanged.
            if (iCur <= 0) return true;

            bool oldSlotFound;
            // The program or data kind decides which program updates entry is moved.
            ProgramUpdateTypeEnum type = IsProgramUpdate ? ProgramUpdateTypeEnum.Program : ProgramUpdateTypeEnum.Data;
            bool result = ChangeSlot(iTemp, iCur, coreTables, type, out oldSlotFound);
            // The slot map is written only when something was found under the temporary slot. If
            // the move or the map write fails, the data is moved back to the temporary slot.
            if (oldSlotFound)
            {
                if (result)
                {
                    result = coreTables == null || coreTables.InstanceData.AddOrUpdate(null, InstanceDataType.SlotMap, iTemp.ToString(), iCur.ToString(), null);
                }
                // The reverse ChangeSlot puts program update, inventory and service pack data back
                // under the temporary slot.
                if (!result)
                { //cleanup
                    bool dummy;
                    ChangeSlot(iCur, iTemp, coreTables, type, out dummy);
                }
            }


            // True when nothing was under the temporary slot, or when the move failed and was
            // rolled back. False only after a successful move and map write.
            return !oldSlotFound || !result;
        }

        /// <summary>
        /// Renumber a temporary SmartObject (to an actual slot number)
        /// </summary>
        private static bool ChangeSlot(int oldSlot, int newSlot, [CanBeNull]ICoreTables coreTables, ProgramUpdateTypeEnum type, out bool oldSlotFound)
        {
            // Moves the program updates entry, the inventory record and the service pack info from
            // oldSlot to newSlot, where they exist. oldSlotFound reports whether any of them
            // existed. The result is true only when something was found and every step succeeded.
            oldSlotFound = false;
            int errorCount = 0;
            if (coreTables != null)
            {
                ProgramUpdatesDoc doc;
                IProgramUpdate joinedTable = coreTables.ProgramUpdate;
                // Inside the stored .HDR documents, the Slot line is rewritten from the old number
                // to the new one. Then the entry is added or updated under newSlot, and the old
                // entry is deleted only after that write succeeds.
                if (joinedTable.Get(type, oldSlot, out doc))
                {
                    for (int i = 0; i < doc.Count; i++)
                    {
                        ProgramUpdateDoc temp = doc[i];
                        // Only documents named with the header extension (any case) and with bytes
                        // are rewritten; attachments are moved unchanged.
                        if (temp.Filename.ToUpper().EndsWith(HeaderExtenstionWithDot) && temp.Bytes != null)
                        {
                            string buffer = SysConvert.ByteArrayToString(temp.Bytes);
                            // The search text is "Slot" padded to the 8-character name field plus
                            // the separator, matching the layout ParseHeader reads. For example,
                            // "Slot     7" becomes "Slot     12".
                            buffer = buffer.Replace(string.Format("Slot     {0}", oldSlot), string.Format("Slot     {0}", newSlot));
                            temp.SetBytes(SysConvert.StringToByteArray(buffer), SysFile.GetFileExtWithOutLeadingPeriod(temp.Filename));
                        }
                    }
                    oldSlotFound = true;
                    // An existing entry under newSlot is overwritten rather than added again.
                    bool updated = joinedTable.Exists(type, newSlot);
                    if (!updated) updated = joinedTable.Add(type, newSlot, doc);
                    else updated = joinedTable.Update(type, newSlot, doc);
                    if (!updated) ++errorCount;
                    else if (!joinedTable.Delete(type, oldSlot)) ++errorCount;
                }

                // The inventory record gets the same move: its ID is renumbered, it is written
                // under newSlot, and then the old record is deleted.
                IInventory invTable = coreTables.Inventory;
                InventoryRecord rec;
                if (invTable.Get(oldSlot, out rec))
                {
                    oldSlotFound = true;
                    rec.ID = newSlot;
                    bool updated = invTable.Exists(newSlot);
                    if (!updated) updated = invTable.Add(rec);
                    else updated = invTable.Update(newSlot, rec);
                    if (!updated) ++errorCount;
                    else if (!coreTables.Inventory.Delete(oldSlot)) ++errorCount;
                }
            }

            // The service pack info is outside the tables, so it is checked even without core
            // tables.
            ServicePackUpdateInfo servicePackInfo;
            if (ApplicationData.GetServicePackUpdateInfo(out servicePackInfo) && servicePackInfo.ID == oldSlot)
            {
                oldSlotFound = true;
                servicePackInfo.ID = newSlot;
                if (!ApplicationData.SetServicePackUpdateInfo(servicePackInfo)) ++errorCount;
            }
            // With no errors, the result is whether anything was found; any error gives false.
            if (errorCount == 0) return oldSlotFound;
            return false;
        }
        /// <summary>
        /// string constructed for outbox UI display.
        /// </summary>
        public static string GetTypeString(SmartObjectTypeEnum type)
        {
            // Returns the TypeInfo description, or null for a type without an entry.
            TypeInfo info = TypeInfo.GetTypeInfo(type);
            if (info != null) return info.Description;
            return null;
        }
        /// <summary>
        /// Returns the same TypeInfo description as GetTypeString.
        /// </summary>
        public static string GetTypeDescription(SmartObjectTypeEnum type)
        {
            TypeInfo info = TypeInfo.GetTypeInfo(type);
            if (info != null) return info.Description;
            return null;
        }

        /// <summary>
        /// Builds a zip with, for each non-null object, its header as "&lt;base&gt;.HDR" and each
        /// attachment as "&lt;base&gt;.&lt;ext&gt;". A null list throws ArgumentException.
        /// </summary>
        [NotNull]
        public static XactZip CreateZip([NotNull]List<SmartObject> smartObjects)
        {
            // This check runs before anything is built, so a null argument never yields a partial
            // archive.
            if (smartObjects == null) throw new ArgumentException("Parameter cannot be null", "smartObjects");
            XactZip z = new XactZip();
            foreach (SmartObject smartObject in smartObjects)
            {
                if (smartObject != null)
                {
                    byte[] header = smartObject.DumpHeader();
                    // ChangeExtension replaces any extension in Filename. A null Filename gives
                    // null, and that object's entries are skipped.
                    string filename = Path.ChangeExtension(smartObject.Filename, SmartObject.HeaderExtenstionWithoutDot);
                    if (filename != null && header != null) z.AddFile(filename, header);

                    foreach (AttachedFile file in smartObject.Files)
                    {
                        filename = Path.ChangeExtension(smartObject.Filename, file.Extension);
                        byte[] content = file.GetContent(true);
                        if (filename != null && content != null) z.AddFile(filename, content);
                    }
                }
            }
            return z;
        }

        /// <summary>
        /// Deletes records in box "M" for the device whose type is the given one and that have an
        /// attachment with exactly origFilename as its original name. Returns false when the item
        /// list cannot be read or any delete fails.
        /// </summary>
        public static bool RemoveSmartObjectsFromAltaBexBox(SmartObjectTypeEnum type, [NotNull]string origFilename, [CanBeNull]string deviceID, [NotNull]ICoreTables coreTables)
        {
            ISmartObject soTbl = coreTables.SmartObject;
            // The items are filtered by box, device and the table's own instance.
            List<SmartObjectSelectionItem> items = soTbl.GetSelectionItems("M", deviceID, soTbl.Instance);
            if (items == null) return false;
            int problems = 0;
            SmartObjectRecord record = default(SmartObjectRecord);
            foreach (SmartObjectSelectionItem item in items)
            {
                // With type Unknown, nothing matches and nothing is deleted, so the method returns
                // true.
                if (type != SmartObjectTypeEnum.Unknown && soTbl.Get(item.Stamp, out record) && record != null)
                {
                    SmartObject smartObject = new SmartObject(record, coreTables);
                    if (smartObject.Type == type && smartObject.Files != null)
                    {
                        foreach (AttachedFile file in smartObject.Files)
                        {
                            // The name comparison is ordinal and case-sensitive, and at most one
                            // delete is attempted per record.
                            if (file.OriginalName == origFilename)
                            {
                                if (soTbl.Delete(item.Stamp)) break;
                                problems++;
                                break;
                            }
                        }
                    }
                }
            }
            return problems == 0;
        }

        /// <summary>
        /// UserUpdate defaults to record transfer, and every other type to file transfer. The
        /// constructor writes this value straight into Options.
        /// </summary>
        public static TransferOption GetDefaultTransferOption(SmartObjectTypeEnum type)
        {
            switch (type)
            {
                case SmartObjectTypeEnum.UserUpdate:
                    return TransferOption.Record;
                default:
                    return TransferOption.File;
            }
        }

        /// <summary>
        /// Checks this object's properties against the two IDs.
        /// </summary>
        public bool XnIDsMatch(string estXnID1, string estXnID2)
        {
            return XnIDsMatch(Properties, estXnID1, estXnID2);
        }

        /// <summary>
        /// True when either non-empty argument equals the EstimatingXnID or the EsXnID property,
        /// compared ordinally. Null or empty arguments never match, even when a property is empty
        /// too.
        /// </summary>
        public static bool XnIDsMatch(PropertyList properties, string estXnID1, string estXnID2)
        {
            string estimatingXnID = properties.GetValue(PropertyID.EstimatingXnID),
                esxnID = properties.GetValue(PropertyID.EsXnID);

            // Each argument is tested against both properties, so the order in which the two IDs
            // are passed does not matter.
            if (!string.IsNullOrEmpty(estXnID1))
            {
                if (estimatingXnID == estXnID1) return true;
                if (esxnID == estXnID1) return true;
            }
            if (!string.IsNullOrEmpty(estXnID2))
            {
                if (estimatingXnID == estXnID2) return true;
                if (esxnID == estXnID2) return true;
            }
            return false;
        }

        #region constants
        /// <summary>
        /// The default home address is the recipient Create and WriteHeader use when the list is
        /// empty.
        /// </summary>
        public static char XactNetAddressDelimiter = ' ';
        public static string XactNetHome = "XACTNET.HOME";

        public static string FendanexHome = "FENDANEX.HOME";

        /// <summary>
        /// Directory names that SetDirectory and Import write into the record's Directory field.
        /// </summary>
        public static string DIRECTORY_INBOX = "INBOX";
        public static string DIRECTORY_OUTBOX = "OUTBOX";
        public static string DIRECTORY_AUTO = "AUTO";
        public static string DIRECTORY_FEEDBACK = "FEEDBACK";
        public static string DIRECTORY_DATACOL = "DATACOL";
        public static string DIRECTORY_ADMIN = "ADMIN";
        public static string DIRECTORY_QUICK_REQUEST = "QUICKREQ";
        #endregion
        /// <summary>
        /// Shared restore state behind LastRestoredHeader and LastRestoredFiles: set by Dump,
        /// DumpHeader(dir, encrypt) and RestoreFiles, and emptied by Cleanup.
        /// </summary>
        private static string _lastRestoredHeader = string.Empty;
        private static List<string> _lastRestoredFiles = new List<string>();
        /// <summary>
        /// Every stamp GenerateStamp has issued in this process, read and extended under its lock,
        /// so the same stamp is never handed out twice.
        /// </summary>
        private static readonly SysDictionary<string> _memoryStamps = new SysDictionary<string>();
    }
}
