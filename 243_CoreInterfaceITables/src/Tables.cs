using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;
using Core.Sys;


namespace Core.Interface.ITables {
    /// <summary>
    /// A class used to record selections in the shared locks selector.
    /// </summary>
    [DataContract]
    public class SharedLocksSelectionItem {
        /// <summary>
        /// This property contains the application/process ID of a client that has a shared lock on the project.
        /// </summary>
        [DataMember]
        public int Application { get; set; }

        /// <summary>
        /// This property contains the name of the computer running the client that has a shared lock on the project.
        /// </summary>
        [DataMember]
        public string Computer { get; set; }
    }

    /// <summary>
    /// An object used to record the contents of the shared folders table. This class is part of the interim generated user profile.
    /// </summary>
    public class SharedProfileRecord {
        /// <summary>
        /// A number used to distinguish multiple shared folder references.
        /// </summary>
        private int _id;

        /// <summary>
        /// The application associated with the shared folder.
        /// </summary>
        private ApplicationEnum _application;

        /// <summary>
        /// The code identifying the contents of the shared folder.
        /// </summary>
        private string _code;

        /// <summary>
        /// The shared folder location.
        /// </summary>
        private string _folder;

        /// <summary>
        /// The number assigned by the database can be used to prevent multiple reading of the database
        /// with the consequential potential inconsistent data release.
        /// </summary>
        public int ID {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// The application associated with the shared folder.
        /// </summary>
        public ApplicationEnum Application {
            get => _application;
            set => _application = value;
        }

        /// <summary>
        /// The code identifying the contents of the shared folder.
        /// </summary>
        public string Code {
            get => _code;
            set => _code = value;
        }

        /// <summary>
        /// The shared folder location.
        /// </summary>
        public string Folder {
            get => _folder;
            set => _folder = value;
        }
        public int CRC {
            // The ID and application are added as numbers before being turned to text, so ID 3
            // with application 2 gives the same checksum as ID 2 with application 3 when code and
            // folder match. The checksum result is reduced modulo int.MaxValue before the cast, so
            // it always fits in an int.
            get => (int) (CRCClass.GetCRC(((int) _id + (int) _application).ToString() + _code + _folder, 0) % int.MaxValue);
        }

        /// <summary>
        /// Stays false until TestCRC is called, so a record that was never tested reads the same as
        /// one that failed.
        /// </summary>
        public bool CheckCRC { get; private set; }

        /// <summary>
        /// Records the outcome in CheckCRC as well as returning it, so a caller can read the result
        /// of the last test later without recomputing the checksum.
        /// </summary>
        public bool TestCRC(int crc) {
            return (CheckCRC = crc == CRC);
        }

    }

    /// <summary>
    /// A collection of shared folder records indexed by the ID.
    /// </summary>
    public class SharedRecs : Dictionary<int, SharedProfileRecord> {
    }

    /// <summary>
    /// An object identifying a stored sketch symbol.
    /// </summary>
    public class SketchSymbolKey {
        /// <summary>
        /// A constructor only used in the framework.
        /// </summary>
        public SketchSymbolKey() {
        }

        /// <summary>
        /// A constructor used to create a key/
        /// </summary>
        /// <param name="instance">The instance number of the collection containing the symbol.</param>
        /// <param name="id">The ID of the symbol in the collection.</param>
        public SketchSymbolKey(int instance, int id) {
            // The instance and ID together identify the symbol, so both must be set for the key to
            // be usable.
            Instance = instance;
            ID = id;
        }

        /// <summary>
        /// The instance number of the collection containing the symbol.
        /// </summary>
        public int Instance {
            get;
            set;
        }

        /// <summary>
        /// The ID of the symbol in the collection.
        /// </summary>
        public int ID {
            get;
            set;
        }
    }


    /// <summary>
    /// An object message containing a sketch symbol record.
    /// </summary>
    public class SketchSymbolRecord : SketchSymbolSelectionItem {
        /// <summary>
        /// The thumbnail of the sketch symbol.
        /// </summary>
        public byte[] Thumbnail {
            get;
            set;
        }

        /// <summary>
        /// The sketch symbol image.
        /// </summary>
        public byte[] Symbol {
            get;
            set;
        }
    }

    /// <summary>
    /// A message selecting a sketch symbol but not providing the symbol data.
    /// </summary>
    public class SketchSymbolSelectionItem : SketchSymbolKey {
        /// <summary>
        /// The categories to which the sketch symbol belongs.
        /// </summary>
        public string Categories {
            get;
            set;
        }

        /// <summary>
        /// A description of the sketch symbol.
        /// </summary>
        public string Name {
            get;
            set;
        }
    }

    /// <summary>
    /// A message sent to initiate a transfer to and from a SmartObject record.
    /// </summary>
    [DataContract]
    [KnownType(typeof(XWDateTime))]
    public class SmartObjectSelectionItem {
        private string _to;

        private string _from;

        /// <summary>
        /// A unique value to identify the SmartObject record.
        /// </summary>
        [DataMember]
        public string Stamp {
            get;
            set;
        }

        /// <summary>
        /// The object to be transferred to or from the SmartObject record.
        /// </summary>
        [DataMember]
        public string Box {
            get;
            set;
        }

        /// <summary>
        /// Indicates that the document is to be sent to the SmartObject record when true and
        /// access the document if false.
        /// </summary>
        [DataMember]
        public bool Send {
            get;
            set;
        }

        /// <summary>
        /// The type of SmartObject document.
        /// </summary>
        [DataMember]
        public SmartObjectTypeEnum Type {
            get;
            set;
        }

        /// <summary>
        /// When read, the string of description values supplied when the document was written. This property
        /// can be modified after the document was written and included when it is rewritten back to 
        /// the SmartObject record.
        /// </summary>
        [DataMember]
        public string Properties {
            get;
            set;
        }

        /// <summary>
        /// This is the date and time the SmartObject record was last written.
        /// </summary>
        [DataMember]
        public XWDateTime DateTime {
            get;
            set;
        }

        /// <summary>
        /// The size of the BLOB in bytes.
        /// </summary>
        [DataMember]
        public int Size {
            get;
            set;
        }

        /// <summary>
        /// The user carried with the transfer message.
        /// </summary>
        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// The instance number of the SmartObject record written.
        /// </summary>
        [DataMember]
        public int Instance {
            get;
            set;
        }

        /// <summary>
        /// The byte content of the SmartObject record when reading or writing a blob.
        /// </summary>
        [DataMember]
        public byte[] DocBytes {
            get;
            set;
        }

        /// <summary>
        /// The originator recording the SmartObject when writing a blob.
        /// </summary>
        [DataMember]
        public string From
        {
            get => _from;
            // Every assignment passes through UpperString, so reading From returns the converted
            // value rather than the text that was assigned.
            set => _from = UpperStringList.UpperString(value);
        }

        /// <summary>
        /// The target supplied when writing a blob and reading a SmartObject record. This value
        /// is uppercase relative to the client's country code.
        /// </summary>
        [DataMember]
        public string To
        {
            get => _to;
            // As with From, the stored target is the converted value, so comparisons against To
            // must use the same conversion.
            set => _to = UpperStringList.UpperString(value);
        }
    }

    /// <summary>
    /// A class used to collect the enabled privileges into a fast access structure.
    /// It is also a convenient location to gather specific privileges which can then be
    /// accessed by aliases saving the need to look up the privilege value on each use.
    /// </summary>
    /// <typeparam name="T">The type of a privilege.</typeparam>
    public class TestablePrivileges<T> where T : IComparable {
        /// <summary>
        /// This field indicates that the user is a super user.
        /// </summary>
        public bool IsSuper;

        /// <summary>
        /// A collection containing all of the privileges supporting super detection
        /// per privilege.
        /// </summary>
        readonly Dictionary<T, bool> _privileges;

        /// <summary>
        /// The base of privileges used to collect the user's privileges.
        /// </summary>
        [NotNull]
        public readonly PrivilegesBase<T> PrivilegesBase;

        /// <summary>
        /// A constructor passing the privilege base used to create the collection of 
        /// relavent privileges.
        /// </summary>
        /// <param name="privilegesBase">The privileges base.</param>
        public TestablePrivileges([NotNull] PrivilegesBase<T> privilegesBase) {
            PrivilegesBase = privilegesBase;
            // The capacity is sized from the full privilege list, as one entry per known privilege
            // is the most this dictionary can hold.
            _privileges = new Dictionary<T, bool>(PrivilegesBase.PrivilegeList.Count);
        }

        /// <summary>
        /// Add the privileges from a loaded document.
        /// </summary>
        /// <param name="doc">The privileges document to be added.</param>
        public void Merge(PrivilegesDoc doc) {
            // A missing document adds nothing and leaves the existing privileges unchanged.
            if (null == doc)
                return;
            // An empty document also returns here, before the loop reads a detail that was never
            // filled.
            if (!doc.GetFirst(out var detail))
                return;
            do {
                var pv = PrivilegesBase.NameToPrivilege(detail.Name);

                // Names that do not map to a known privilege are skipped; the continue still runs
                // the GetNext test, so the rest of the document is read.
                if (pv.Equals(PrivilegesBase.PrivilegeList.UnknownValue))
                    continue;
                // Merging the same privilege twice, or from several documents, simply leaves it
                // set to true.
                if (_privileges.ContainsKey(pv))
                    _privileges[pv] = true;
                else
                    _privileges.Add(pv, true);
            } while (doc.GetNext(ref detail));
        }

        /// <summary>
        /// Test if the user has a privilege.
        /// </summary>
        /// <param name="privilege">The privilege to be tested.</param>
        /// <returns>true when privileged else false.</returns>
        public bool HasPriv([NotNull] T privilege) {
            // A super user passes every test, whatever privileges were merged.
            if (IsSuper)
                return true;
            // A privilege never merged is reported as not held rather than raising an error.
            return _privileges.TryGetValue(privilege, out var value) && value;
        }
    }
}
