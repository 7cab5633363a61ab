/*
 * Adds administrator, license, login and creation fields to the basic user item, all stored in the
 * same UserDoc. While no document exists, getters fall back to false, IL_NONE, null or zero;
 * setters create the document. Equals extends the base comparison with some of these fields.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// KnownType lets a UserRecord be serialized where this type is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof (UserRecord))]
    public class UserSelectionItem : UserBasicItem
    {
        #region Constructors

        public UserSelectionItem()
        {
        }

        /// <inheritdoc />
        public UserSelectionItem(UserSelectionItem peer)
            : base(peer)
        {
        }

        #endregion

		#region Data Members

        /// <summary>
        /// Determines if the user is an administrator.
        /// </summary>
        [DataMember]
		public bool IsAdmin
		{
			get { return _userDoc != null && _userDoc.IsAdministrator; }
			set { UserDoc.IsAdministrator = value; }
		}

		/// <summary>The License Type.</summary>
		[DataMember]
		public LicenseTypeEnum LicenseType
		{
			get { return _userDoc != null ? _userDoc.LicenseType : LicenseTypeEnum.IL_NONE; }
			set { UserDoc.LicenseType = value; }
		}

		/// <summary>The user has an online license</summary>
		[DataMember]
		public bool OnlineLicense
		{
			get { return _userDoc != null && _userDoc.OnlineLicense; }
			set { UserDoc.OnlineLicense = value; }
		}

		/// <summary>The user has a desktop license</summary>
		[DataMember]
		public bool DesktopLicense
		{
			get { return _userDoc != null && _userDoc.DesktopLicense; }
			set { UserDoc.DesktopLicense = value; }
		}

		/// <summary>The user has a mobile license</summary>
		[DataMember]
		public bool MobileLicense
		{
			get { return _userDoc != null && _userDoc.MobileLicense; }
			set { UserDoc.MobileLicense = value; }
		}

		[DataMember]
		public bool ContentsLicense
		{
			get { return _userDoc != null && _userDoc.ContentsLicense; }
			set { UserDoc.ContentsLicense = value; }
		}

		/// <summary>
		/// The date of the last login.
		/// </summary>
		[DataMember]
		public XWDateTime LastLogin
		{
			get { return _userDoc != null ? _userDoc.LastLogin : null; }
			// A null date is stored as a new XWDateTime, so reading it back gives that object
			// rather than null. Added behaves the same way.
			set { UserDoc.LastLogin = value ?? new XWDateTime(); }
		}

		[DataMember]
		public string LastCulture
		{
			get { return _userDoc != null ? _userDoc.LastCulture : null; }
			// Unlike most string setters, this one passes null to the document unchanged;
			// AddedByXidLogin does the same.
			set { UserDoc.LastCulture = value; }
		}

		[DataMember]
		public XWDateTime Added
		{
			get { return _userDoc != null ? _userDoc.Added : null; }
			set { UserDoc.Added = value ?? new XWDateTime(); }
		}

		[DataMember]
		public long AddedByXid
		{
			// Returns zero without a document, as the base Xid does.
			get { return _userDoc != null ? _userDoc.AddedByXid : 0; }
			set { UserDoc.AddedByXid = value; }
		}

		[DataMember]
		public string AddedByXidLogin
		{
			get { return _userDoc != null ? _userDoc.AddedByXidLogin : null; }
			set { UserDoc.AddedByXidLogin = value; } 
		}

        #endregion

		public bool Equals(UserSelectionItem item)
		{
			// The base overload returns false for a null item, so the member reads below never run
			// on null.
			if (!base.Equals(item))
				return false;
			
			if (LastLogin != item.LastLogin)
				return false;

			if (LastCulture != item.LastCulture)
				return false;

			if (IsAdmin != item.IsAdmin)
				return false;

			if (Added != item.Added)
				return false;

			if (AddedByXid != item.AddedByXid)
				return false;

			if (AddedByXidLogin != item.AddedByXidLogin)
				return false;

			// The license type and the four license flags are not compared.
			return true;
		}
	}
}
