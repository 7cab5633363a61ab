/*
 * Adds a description to a profile list key for selection lists. Items sort by description before
 * the key fields unless only the primary key is compared.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;


namespace Core.Interface.ITables
{
	[Serializable]
	[DataContract]
	[KnownType(typeof(ProfileListData))]
	public class ProfileListSelectionItem : ProfileListKey, ITableSelectionItem
	{
		public ProfileListSelectionItem()
		{
		}

		public ProfileListSelectionItem(ProfileListKey key, string description = null): base(key)
		{
			Desc = description;
		}

		public ProfileListSelectionItem(ProfileListSelectionItem peer)
		{
			LoadFrom(peer);
		}

		[DataMember]
		public string Desc { get; set; }

		/// <summary>
		/// For a primary-key comparison, Desc is ignored. Otherwise an item that is not a selection
		/// item sorts below this one, and Desc is compared first with the given comparisonType.
		/// </summary>
		public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
		{
			if (fields != FieldsToCompareEnum.PrimaryKey)
			{
				ProfileListSelectionItem o = other as ProfileListSelectionItem;
				if (o == null)
				{
					return 1;
				}
				int result = string.Compare(Desc, o.Desc, comparisonType);
				if (result != 0)
				{
					return result;
				}
			}
			return base.Compare(other, fields, comparisonType);
		}
		
		/// <summary>
		/// Copies the key fields through the base LoadFrom, then copies Desc only when the item is
		/// a ProfileListSelectionItem.
		/// </summary>
		public virtual void LoadFrom(ITableSelectionItem item)
		{
			base.LoadFrom(item);
			ProfileListSelectionItem peer = item as ProfileListSelectionItem;
			if (peer == null)
			{
				return;
			}
			Desc = peer.Desc;
		}
	}
}
