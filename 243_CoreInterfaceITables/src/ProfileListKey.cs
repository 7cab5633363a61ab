/*
 * Primary key for profile list rows: the instance, xid and profile of the base key plus a list
 * type and a code. Ordering, copying, the text form and conversion to a matching filter are each
 * built on the base versions.
 */
using System;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
	[Serializable]
	[DataContract]
	[KnownType(typeof(ProfileListSelectionItem))]
	[KnownType(typeof(ProfileListData))]
	public class ProfileListKey : InstanceXidProfileKey
	{
		private string _code;

		[DataMember]
		public ProfileListType Type { get; set; }

		public ProfileListKey()
		{
		}

		public ProfileListKey(ProfileListKey peer)
		{
			LoadFrom(peer);
		}

		public ProfileListKey(int instance, long xid, string profile, ProfileListType type, string code) : base(instance, xid, profile)
		{
			Type = type;
			_code = code;
		}

		[DataMember]
		public virtual string Code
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

		/// <summary>
		/// Appends the type and code to the base text with '|' separators; a null Code leaves
		/// nothing after the last bar.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}|{1}|{2}", base.ToString(), Type, Code);
		}

		/// <summary>
		/// Base fields decide first; only on a tie are Type and then Code compared. A key that is
		/// not a ProfileListKey sorts below this one. Type and Code are compared whatever fields
		/// asks for.
		/// </summary>
		public override int Compare(ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal)
		{
			int result = base.Compare(other, fields, comparisonType);
			if (result != 0)
			{
				return result;
			}
			ProfileListKey k = other as ProfileListKey;
			if (k == null)
			{
				return 1;
			}
			result = Type.CompareTo(k.Type);
			if (result != 0)
			{
				return result;
			}
			return string.Compare(Code, k.Code, comparisonType);
		}

		/// <summary>
		/// Copies the base fields from any key, but copies Type and Code only when the source is a
		/// ProfileListKey; otherwise they keep their current values.
		/// </summary>
		public override void  LoadFrom(ITableKey key)
		{
			base.LoadFrom(key);
			ProfileListKey k = key as ProfileListKey;
			if (k == null)
			{
				return;
			}
			Type = k.Type;
			Code = k.Code;
		}

		/// <summary>
		/// The filter matches this exact key with instanceOrXid false. An Unknown type or a null
		/// code leaves that part of the filter unrestricted.
		/// </summary>
		public override ITableFilter ToFilter()
		{
			return new ProfileListFilter(Instance, Xid, false, Profile, Type, Code);
		}
	}
}
