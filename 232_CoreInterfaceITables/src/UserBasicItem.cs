/*
 * A flat data-contract view of a user whose values live in a UserDoc. Getters read the doc without
 * creating it and give 0 or null when there is none. Setters create the doc on first use and store
 * null strings as empty. The peer constructor builds its own UserDoc from the peer's, whereas
 * SetFromDoc keeps the passed reference, so later changes to that doc show through.
 */
using System.Runtime.Serialization;
using Core.Data;

namespace Core.Interface.ITables
{
    [DataContract, KnownType(typeof(UserRecord)), KnownType(typeof(UserSelectionItem))]
    public class UserBasicItem
    {
        /// <summary>
        /// Null until a setter, the UserDoc property, the peer constructor or SetFromDoc supplies a
        /// doc.
        /// </summary>
        protected UserDoc _userDoc;

        protected Core.Data.UserDoc UserDoc
        {
            get
            {
                if (_userDoc == null)
                {
                    _userDoc = new UserDoc();
                }
                return _userDoc;
            }
            set
            {
                _userDoc = value;
            }
        }

        #region Constructors

        public UserBasicItem() { }

        public UserBasicItem(UserBasicItem peer)
        {
            if (peer == null)
            {
                return;
            }
            _userDoc = peer._userDoc == null ? null : new UserDoc(peer._userDoc);
        }

        #endregion

        #region Members

        [DataMember]
        public int Instance
        {
            get
            {
                return _userDoc == null ? 0 : _userDoc.Instance;
            }
            set
            {
                UserDoc.Instance = value;
            }
        }

        [DataMember]
        public string Code
        {
            get
            {
                return _userDoc == null ? null : _userDoc.UserID;
            }
            set
            {
                // Example: before any doc exists, Code reads null. After Code = null it reads "",
                // because the setter created the doc and stored an empty string.
                UserDoc.UserID = value ?? string.Empty;
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return _userDoc == null ? null : _userDoc.UserName;
            }
            set
            {
                UserDoc.UserName = value ?? string.Empty;
            }
        }

        [DataMember]
        public string Email
        {
            get
            {
                return _userDoc == null ? null : _userDoc.Email;
            }
            set
            {
                UserDoc.Email = value ?? string.Empty;
            }
        }

        [DataMember]
        public string AlternateLogin
        {
            get
            {
                return _userDoc == null ? null : _userDoc.AlternateLogin;
            }
            set
            {
                UserDoc.AlternateLogin = value ?? string.Empty;
            }
        }

        [DataMember]
        public string XidLogin
        {
            get
            {
                return _userDoc == null ? null : _userDoc.XidLogin;
            }
            set
            {
                UserDoc.XidLogin = value ?? string.Empty;
            }
        }

        [DataMember]
        public long Xid
        {
            get
            {
                return _userDoc == null ? 0 : _userDoc.Xid;
            }
            set
            {
                UserDoc.Xid = value;
            }
        }

        #endregion

        /// <summary>
        /// An overload, not an override of object.Equals, so collections and GetHashCode keep
        /// reference equality. Compares Name, XidLogin, AlternateLogin, Code, Email and Instance
        /// with ordinal string equality. An item without a doc differs from one whose strings are
        /// empty, since null is not "".
        /// </summary>
        public bool Equals(UserBasicItem item)
        {
            if (item == null)
            {
                return false;
            }

            if (this.Name != item.Name)
            {
                return false;
            }

            if (this.XidLogin != item.XidLogin)
            {
                return false;
            }

            if (this.AlternateLogin != item.AlternateLogin)
            {
                return false;
            }

            if (this.Code != item.Code)
            {
                return false;
            }

            if (this.Email != item.Email)
            {
                return false;
            }

            if (this.Instance != item.Instance)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null is accepted and returns the item to its no-doc state, where getters give 0 and
        /// null.
        /// </summary>
        public void SetFromDoc(UserDoc userDoc)
        {
            _userDoc = userDoc;
        }
    }
}
