/*
 * Holds the stored form of user profile data: the selection item plus its document as raw bytes.
 * UserProfileDataRecord.ToData produces it and FromData reads it.
 */
using System;
using System.Runtime.Serialization;

using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	[Serializable]
	public class UserProfileDataData : UserProfileData2SelectionItem, ITableData
	{
		[DataMember]
		public Byte [ ] DocBytes;


		public UserProfileDataData ( )
		{
		}


		public UserProfileDataData ( UserProfileDataData peer )
		{
			LoadFrom ( peer );
		}


		/// <summary>
		/// The byte array is kept by reference and not cloned.
		/// </summary>
		public UserProfileDataData ( UserProfileData2SelectionItem item, Byte [ ] bytes )
			: base ( item )
		{
			DocBytes	= bytes;
		}


		public override int Compare ( ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal )
		{
			// Under All, an other of another type returns 1. Otherwise the bytes are compared
			// before the key and description.
			if ( fields == FieldsToCompareEnum.All )
			{
				if ( ! ( other is UserProfileDataData data ) )
					return 1;

				int retVal = InstanceKey.CompareByteArrays ( DocBytes, data.DocBytes );

				if ( retVal != 0 )
					return retVal;
			}

			return base.Compare ( other, fields, comparisonType );
		}


		public virtual void LoadFrom ( ITableData item )
		{
			base.LoadFrom ( item );

			if ( ! ( item is UserProfileDataData peer ) )
				return;

			// The bytes are cloned so that the copy and the peer never share one array. A null
			// peer array leaves this DocBytes unchanged.
			if ( peer.DocBytes != null )
				DocBytes	= (Byte[])peer.DocBytes.Clone ( );

		}
	}
}
