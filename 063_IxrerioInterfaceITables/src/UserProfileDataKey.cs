/*
 * Holds the key of a user profile data row: the inherited instance, xid, user code and profile,
 * plus a data Type and a Code. Compare orders by the base key, then Type, then Code. ToString adds
 * the two to the base text, and ToFilter turns the key back into a filter for this exact type and
 * code.
 */
using System;
using System.Runtime.Serialization;

using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	[Serializable]
	[DataContract]
	[KnownType ( typeof ( UserProfileData2SelectionItem ) )]
	[KnownType ( typeof ( UserProfileDataData ) ) ]
	public class UserProfileDataKey : InstanceXidUserProfileKey
	{
		[DataMember]
		public UserProfileDataType	Type { get; set; }

		private String				_code;


		public UserProfileDataKey ( )
		{
		}


		public UserProfileDataKey ( UserProfileDataKey peer )
		{
			LoadFrom ( peer );
		}


		public UserProfileDataKey ( int instance, long xid, String userCode, String profile, UserProfileDataType type, String code )
			: base ( instance, xid, userCode, profile )
		{
			Type	= type;
			_code	= code;
		}


		/// <summary>
		/// Serialized through this property, not the private field.
		/// </summary>
		[DataMember]
		public virtual String Code
		{
			get
			{
				return _code;
			}

			set
			{
				_code = value;
			}
		}


		public override object LeafValue
		{
			get
			{
				return Code;
			}

			// A value that is not a string sets Code to null.
			set
			{
				Code = value as String;
			}
		}


		public override String ToString ( )
		{
			// Example: a base text "B" with Type T and Code "c" gives "B|T|c".
			return $"{base.ToString ( )}|{Type}|{Code}";
		}


		public override int Compare ( ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal )
		{
			int retVal = base.Compare ( other, fields, comparisonType );

			if ( retVal != 0 )
				return retVal;

			// The base fields must be equal first. An other of another type then returns 1, Type
			// is compared by enum value, and Code uses the caller's comparison type.
			if ( ! ( other is UserProfileDataKey key ) )
				return 1;

			retVal = Type.CompareTo ( key.Type );

			if ( retVal != 0 )
				return retVal;

			return String.Compare ( Code, key.Code, comparisonType );
		}


		public override void LoadFrom ( ITableKey key )
		{
			base.LoadFrom ( key );

			if ( ! ( key is UserProfileDataKey peer ) )
				return;

			Type	= peer.Type;
			Code	= peer.Code;
		}

		public override ITableFilter ToFilter ( )
		{
			// Passes false for the either-or flag. An Unknown Type or a null Code becomes a null
			// list, so that field is not narrowed.
			return new UserProfileDataFilter ( Instance, (long?) Xid, false, UserCode, Profile, Type, Code );
		}
	}
}
