/*
 * Extends a user selection item with an instance type, a phone, the whole UserDoc as bytes, and a
 * checksum that TestCRC compares against a given value.
 */
using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;
using Core.Sys.XactDocs;

namespace Core.Interface.ITables
{
	[DataContract]
	public class UserRecord : UserSelectionItem
	{
		#region Public Proprties

		[DataMember]
		public InstanceType InstanceType { get; set; }

        public bool CheckCRC { get; private set; }

        #endregion

		#region Constructors

		public UserRecord()
		{
		}

		/// <inheritdoc />
		public UserRecord(UserRecord rec)
			: base(rec)
		{
			if (rec == null)
			{
				return;
			}

			InstanceType = rec.InstanceType;
            CheckCRC = rec.CheckCRC;
        }

        #endregion

		#region Encapsulated Data Properties

		/// <summary>
		/// Serialized as the full document. The getter ignores the result of Save and creates an
		/// empty document if none exists.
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
			set { UserDoc.Load(value, true); }
		}

		public new UserDoc UserDoc
		{
			get { return base.UserDoc; }
			set { base.UserDoc = value; }
		}

		#endregion

		#region Data Members

		public int CRC
		{
			get
			{
				uint crc = UserDoc == null ? 0 : UserDoc.GetCRC();

				crc = CRCClass.GetCRC(string.Format("{0}{1}{2}{3}{4}{5}{6}",
					Instance, Code, IsAdmin, Email, AlternateLogin, XidLogin, Xid), crc);

				// Folds the document checksum and seven fields into one value, then takes it
				// modulo int.MaxValue so it fits an int: 4294967295 becomes 1 and 2147483647
				// becomes 0.
				return (int) (crc % int.MaxValue);
			}
		}

		[DataMember]
		public string Phone
		{
			get { return _userDoc != null ? _userDoc.Phone : null; }
			set { UserDoc.Phone = value ?? string.Empty; }
		}

		#endregion 

		/// <summary>
		/// Adds Phone, InstanceType and a document difference check to the inherited field
		/// comparisons.
		/// </summary>
		public bool Equals(UserRecord record)
		{
			if (record == null) return false;

			if (!base.Equals(record)) return false;

			if (Phone != record.Phone) return false;

			if (InstanceType != record.InstanceType) return false;

			if (XactDoc.IsDifferent(_userDoc, record._userDoc))
                return false;

            return true;
		}

        /// <summary>Check if this record matches the crc.</summary>
		/// <remarks>This sets CheckCRC.</remarks>
		public bool TestCRC(int crc)
        {
            // CheckCRC is not a data member, so it is carried over only by the copy constructor,
            // not by serialization.
            CheckCRC = crc == CRC;
            return CheckCRC;
        }
	}
}
