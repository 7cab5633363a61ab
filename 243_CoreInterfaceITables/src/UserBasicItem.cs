/*
 * Exposes a user's core fields as serializable properties over one UserDoc that is created only
 * when first written. Getters return null or zero while no document exists. Setters go through the
 * UserDoc property, which creates the document, and they store empty strings in place of null.
 */
using System.Runtime.Serialization;
using Core.Data;

namespace Core.Interface.ITables
{
	[DataContract]
	[KnownType(typeof (UserRecord))]
	[KnownType(typeof (UserSelectionItem))]
	public class UserBasicItem
	{
		protected UserDoc _userDoc;

		public UserBasicItem()
		{
		}

		public UserBasicItem(UserBasicItem peer)
		{
			if (peer == null)
			{
				return;
			}

			// Builds a new UserDoc from the peer's document instead of sharing the reference. A
			// null peer or a peer without a document leaves this item empty.
			_userDoc = peer._userDoc != null ? new UserDoc(peer._userDoc) : null;
		}

		protected UserDoc UserDoc
		{
			get { return _userDoc ?? (_userDoc = new UserDoc()); }
			set { _userDoc = value; }
		}

		[DataMember]
		public int Instance
		{
			get { return _userDoc != null ? _userDoc.Instance : 0; }
			set { UserDoc.Instance = value; }
		}

		[DataMember]
		public string Code
		{
			get { return _userDoc != null ? _userDoc.UserID : null; }
			set { UserDoc.UserID = value ?? string.Empty; }
		}

		[DataMember]
		public string Name
		{
			get { return _userDoc != null ? _userDoc.UserName : null; }
			set { UserDoc.UserName = value ?? string.Empty; }
		}

		[DataMember]
		public string Email
		{
			get { return _userDoc != null ? _userDoc.Email : null; }
			set { UserDoc.Email = value ?? string.Empty; }
		}

		[DataMember]
		public string AlternateLogin
		{
			get { return _userDoc != null ? _userDoc.AlternateLogin : null; }
			set { UserDoc.AlternateLogin = value ?? string.Empty; }
		}

		[DataMember]
		public string XidLogin
		{
			get { return _userDoc != null ? _userDoc.XidLogin : null; }
			set { UserDoc.XidLogin = value ?? string.Empty; }
		}

		[DataMember]
		public long Xid
		{
			get { return _userDoc != null ? _userDoc.Xid : 0; }
			set { UserDoc.Xid = value; }
		}

		/// <summary>
		/// Checks six fields in turn and stops at the first difference; Xid is not compared. A
		/// string that was never set reads as null, while a string set to null is stored as empty,
		/// so two such items differ.
		/// </summary>
		public bool Equals(UserBasicItem item)
		{
			if (item == null) return false;

			if (Name != item.Name) return false;
			if (XidLogin != item.XidLogin) return false;
			if (AlternateLogin != item.AlternateLogin) return false;
			if (Code != item.Code) return false;
			if (Email != item.Email) return false;
			if (Instance != item.Instance) return false;

			return true;
		}
	}
}
