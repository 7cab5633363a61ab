/*
 * Holds a user profile data key together with a description for selection lists. The constructors,
 * Compare and LoadFrom extend the inherited key behaviour to include Desc.
 */
using System;
using System.Runtime.Serialization;

using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	[Serializable]
	[DataContract]
	[KnownType ( typeof ( UserProfileDataData ) ) ]
	public class UserProfileData2SelectionItem : UserProfileDataKey, ITableSelectionItem
	{
		[DataMember]
		public String	Desc { get; set; }


		public UserProfileData2SelectionItem ( )
		{
		}


		public UserProfileData2SelectionItem ( UserProfileDataKey key, String description = null )
			: base ( key )
		{
			Desc			= description;
		}


		/// <summary>
		/// LoadFrom copies the inherited key fields before Desc, so this builds a full copy of the
		/// peer.
		/// </summary>
		public UserProfileData2SelectionItem ( UserProfileData2SelectionItem peer )
		{
			LoadFrom ( peer );
		}


		public override int Compare ( ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal )
		{
			// For any field set other than Key, Desc is compared first. For example, with Ordinal,
			// "a" against "b" returns negative whatever the keys are. An other of another type
			// returns 1.
			if ( fields != FieldsToCompareEnum.Key )
			{
				if ( ! ( other is UserProfileData2SelectionItem item ) )
					return 1;

				int retVal = String.Compare ( Desc, item.Desc, comparisonType );

				if ( retVal != 0 )
					return retVal;
			}

			return base.Compare ( other, fields, comparisonType );
		}


		public virtual void LoadFrom ( ITableSelectionItem item )
		{
			base.LoadFrom ( item );

			// Only the key fields are copied when the item is not of this type, and Desc is left
			// unchanged.
			if ( ! ( item is UserProfileData2SelectionItem peer ) )
				return;

			Desc	= peer.Desc;
		}
	}
}
