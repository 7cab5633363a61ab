/*
 * Presents a UserDoc as a serialisable user entry. UserSelectionItem reads every field from the
 * doc, returning 0, null or false when no doc exists, and its setters create the doc on demand and
 * turn null strings into empty ones; SetFromDoc adopts a caller's doc by reference. UserRecord
 * adds the doc's serialised bytes, an instance type and a checksum over the doc and key fields,
 * with TestCRC recording whether a supplied checksum matches. UserPagedQueryParams holds sort and
 * search columns for paged user queries.
 */
namespace Core.Interface.ITables
{
    using Core.Data;
    using Core.Sys;
    using InstanceType = Core.Data.InstanceType;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(UserRecord))]
    public class UserSelectionItem
    {
        #region Fields

        protected UserDoc _userDoc;
        #endregion

        #region Constructor-Destructor

        public UserSelectionItem()
        { }
        public UserSelectionItem(UserSelectionItem peer)
        {
            if (peer == null) return;

            // Gives the new item its own UserDoc object built from the peer's, rather than the
            // same reference.
            _userDoc = peer._userDoc == null ? null : new UserDoc(peer._userDoc);
        }

        #endregion

        #region Protected Properties

        protected UserDoc UserDoc
        {
            get
            {
                // since a UserSelectionItem shouldn't have a NULL doc, create one on the fly when an NPE is imminent.
                if (_userDoc == null)
                    _userDoc = new UserDoc();
                return _userDoc;
            }
            set { _userDoc = value; }
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Getters read _userDoc directly so that a read never creates a doc; only setters go
        /// through UserDoc and allocate one.
        /// </summary>
        [DataMember]
        public int Instance
        {
            get
            { return _userDoc == null ? 0 : _userDoc.Instance; }
            set { UserDoc.Instance = value; }
        }

        [DataMember]
        public string Code
        {
            get { return _userDoc == null ? null : _userDoc.UserID; }
            // Setting null stores an empty string, so Code = null reads back as an empty string,
            // not null; only an item with no doc at all reads null.
            set { UserDoc.UserID = value ?? string.Empty; }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return _userDoc == null ? null : _userDoc.UserName;
            }
            set { UserDoc.UserName = value ?? string.Empty; }
        }

        [DataMember]
        public bool IsAdmin
        {
            get { return _userDoc != null && _userDoc.IsAdministrator; }
            set { UserDoc.IsAdministrator = value; }
        }

        [DataMember]
        public XWDateTime LastLogin
        {
            get { return _userDoc == null ? null : _userDoc.LastLogin; }
            // A null date is replaced by a default XWDateTime, so once a doc exists this never
            // reads back as null.
            set { UserDoc.LastLogin = value ?? new XWDateTime(); }
        }

        [DataMember]
        public string Email
        {
            get { return _userDoc == null ? null : _userDoc.Email; }
            set { UserDoc.Email = value ?? string.Empty; }
        }

        [DataMember]
        public string Phone
        {
            get { return _userDoc == null ? null : _userDoc.Phone; }
            set { UserDoc.Phone = value ?? string.Empty; }
        }

        [DataMember]
        public string AlternateLogin
        {
            get { return _userDoc == null ? null : _userDoc.AlternateLogin; }
            set { UserDoc.AlternateLogin = value ?? string.Empty; }
        }

        [DataMember]
        public string XidLogin // NT Login or Xid Login
        {
            get { return _userDoc == null ? null : _userDoc.XidLogin; }
            set { UserDoc.XidLogin = value ?? string.Empty; }
        }

        [DataMember]
        public long Xid
        {
            get { return _userDoc == null ? 0 : _userDoc.Xid; }
            set { UserDoc.Xid = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Compares LastLogin, Name, XidLogin, AlternateLogin, IsAdmin, Code, Email and Instance;
        /// Phone and Xid are not part of the check.
        /// </summary>
        public bool Equals(UserSelectionItem item)
        {
            if (item == null) return false;

            if (LastLogin != item.LastLogin) return false;
            if (Name != item.Name) return false;
            if (XidLogin != item.XidLogin) return false;
            if (AlternateLogin != item.AlternateLogin) return false;
            if (IsAdmin != item.IsAdmin) return false;
            if (Code != item.Code) return false;
            if (Email != item.Email) return false;
            if (Instance != item.Instance) return false;

            return true;
        }

        /// <summary>
        /// Uses the given UserDoc as the item's doc.
        /// </summary>
        public void SetFromDoc(UserDoc userDoc)
        {
            // Keeps the caller's doc by reference, so later changes the caller makes to it show
            // through this item; passing null clears the doc and the getters fall back to their
            // defaults.
            _userDoc = userDoc;
        }
        #endregion
    }

    [DataContract]
    public class UserRecord : UserSelectionItem
    {
        #region Constructor-Destructor

        public UserRecord()
        { }

        /// <summary>
        /// Copies information from a UserDoc into a ref.
        /// </summary>
        public UserRecord(UserDoc userDoc)
        {
            SetFromDoc(userDoc);
        }

        public UserRecord(UserRecord rec)
            : base(rec) // a record is strictly a UserSelectionItem
        {
            if (rec == null) return;

            // The base constructor has already copied the doc; this adds the record-only fields,
            // including the last TestCRC outcome.
            InstanceType = rec.InstanceType;
            CheckCRC = rec.CheckCRC;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serialises through the UserDoc property, so getting the bytes of an item without a doc
        /// first creates an empty one; setting loads into that doc.
        /// </summary>
        [DataMember]
        public byte[] UserBytes
        {
            get
            { 
                byte[] bytes; 
                UserDoc.Save(out bytes, true);
                return bytes;
            }
            set
            { 
                UserDoc.Load(value, true); 
            }
        }

        [DataMember]
        public InstanceType InstanceType { get; set; }

        /// <summary>
        /// Exposes the protected lazily created doc publicly; reading it never returns null.
        /// </summary>
        public new UserDoc UserDoc { get { return base.UserDoc; } set { base.UserDoc = value; } }

        public int CRC
        {
            get
            {
                var crc = UserDoc == null ? 0 : UserDoc.GetCRC();
                // Seeds the checksum with the doc's own CRC, then folds in the key fields as one
                // concatenated string. With Instance 2, Code u1, IsAdmin true, empty Email,
                // AlternateLogin and XidLogin, and Xid 0 the string is 2u1True0.
                var build = Instance + 
                    Code +
                    IsAdmin +
                    Email +
                    AlternateLogin +
                    XidLogin +
                    Xid;
                
                crc = CRCClass.GetCRC(build, crc);
                // Reduced modulo int.MaxValue before the cast so the result fits an int.
                var hash = (int)(crc % int.MaxValue);
                return hash;
            }
        }

        public bool CheckCRC { get; private set; }

        #endregion

        #region Methods

        public bool Equals(UserRecord record)
        {
            if (record == null) return false;

            if (!base.Equals(record)) return false;
            if (InstanceType != record.InstanceType) return false;
            // Passes the raw fields, not the lazy property, so a record without a doc is compared
            // as null rather than as a fresh empty doc.
            if (UserDoc.IsDifferent(_userDoc, record._userDoc)) return false;

            return true;
        }

        /// <summary>
        /// Copies information from a UserDoc into a UserRef.
        /// </summary>
        public new void SetFromDoc(UserDoc userDoc)
        {
            base.SetFromDoc(userDoc);
            
        }

        public bool TestCRC(int crc)
        {
            CheckCRC = (crc == CRC);
            return CheckCRC;
        }

        #endregion
    }

    public class UserPagedQueryParams : PagedQueryParams
    {
        #region Constructor-Destructor

        public UserPagedQueryParams()
        {
            SetDefaults();
        }

        public UserPagedQueryParams([NotNull] UserPagedQueryParams toCopy) : base(toCopy)
        {
            // Search columns come from the defaults, Code and Name, not from toCopy; only OrderBy
            // is carried over.
            SetDefaults();
            OrderBy = toCopy.OrderBy;
        }

        void SetDefaults()
        {
            SearchCols = new[] { UserColumnEnum.Code, UserColumnEnum.Name };
        }

        #endregion

        #region Properties

        public UserColumnEnum OrderBy { get; set; }
        [CanBeNull]
        public UserColumnEnum[] SearchCols { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Compares only OrderBy and returns -1 for any other PagedQueryParams type.
        /// </summary>
        protected override int OnCompareTo(PagedQueryParams other)
        {
            var userParams = other as UserPagedQueryParams;
            if (userParams != null)
                return OrderBy.CompareTo(userParams.OrderBy);

            return -1;
        }

        #endregion
    }
}
