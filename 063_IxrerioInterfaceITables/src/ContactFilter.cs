/*
 * Adds optional lists of contact base types and codes to the instance/xid filter. In the
 * single-value constructors, ContactBaseTypeEnum.Unknown stands for no type and becomes a null
 * types list, and a null code becomes a null codes list. The copy constructor gives the copy its
 * own lists. GetUniqueFilters builds the type-by-code cross product and passes Unknown where a
 * result has no type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	[Serializable]
	public class ContactFilter : InstanceOrXidFilter
	{
		[DataMember]
		public List<ContactBaseTypeEnum> Types;

		[DataMember]
		public List<String> Codes;

		//////////////////////////////
		public ContactFilter()
		{
		}

		//////////////////////////////
		public ContactFilter(ContactFilter peer)
			: base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false) // Base does not use the Type option, so it's done here.
		{
			// A null peer gives base null, null and false, and leaves both lists null.
			if (peer == null)
				return;

			if (peer.Types != null)
				Types = new List<ContactBaseTypeEnum>(peer.Types);

			if (peer.Codes != null)
				Codes = new List<String>(peer.Codes);
		} // ContactFilter()

		//////////////////////////////
		public ContactFilter(int? instance, long? xid, bool instanceOrXid, ContactBaseTypeEnum type = ContactBaseTypeEnum.Unknown, String code = null)
			: this(instance, xid, instanceOrXid, type, code == null? null: new List<string>(new string[]{ code }))
		{
		}

		//////////////////////////////
		public ContactFilter(int? instance, long? xid, bool instanceOrXid, ContactBaseTypeEnum type, List<String> codes)
			: this(instance, xid, instanceOrXid, type == ContactBaseTypeEnum.Unknown ? null : new List<ContactBaseTypeEnum> { type }, codes)
		{
		}

		//////////////////////////////
		public ContactFilter(int? instance, long? xid, bool instanceOrXid, List<ContactBaseTypeEnum> types, List<String> codes)
			: base(instance, xid, instanceOrXid)
		{
			// Both lists are stored by reference, not copied.
			Types = types;
			Codes = codes;
		} // ContactFilter()

		#region Required IDatabase.ITableFilter Implementations
		//////////////////////////////

		public override ITableFilter ConstructICopy()
		{
			return new ContactFilter(this);
		} // ConstructICopy()

		//////////////////////////////

		public override object LeafValue
		{
			get
			{
				return InstanceFilter.GetLeafValue(Codes);
			}
			set
			{
				InstanceFilter.SetLeafValue(ref Codes, value as String);
			}
		} // LeafValue

		//////////////////////////////

		public override List<ITableFilter> GetUniqueFilters()
		{
			// Types {A,B} with null Codes give two filters of one type each. Null Types with Codes
			// {c1,c2} give two filters whose Types are null. An empty Types list gives no filters.
			var result = new List<ITableFilter>();
			if (Types != null)
			{
				foreach (var type in Types)
				{
					if (Codes != null)
					{
						foreach (var code in Codes)
						{
							result.Add(new ContactFilter(Instance, Xid, InstanceOrXid, type, code));
						}
					}
					else
					{
						// The code defaults to null here, so this result's Codes list is null.
						result.Add(new ContactFilter(Instance, Xid, InstanceOrXid, type));
					}
				}
			}
			else if (Codes != null)
			{
				foreach (var code in Codes)
				{
					// Unknown is passed so that each result's Types list is null.
					result.Add(new ContactFilter(Instance, Xid, InstanceOrXid, ContactBaseTypeEnum.Unknown, code));
				}
			}
			else
			{
				// Unknown and the default null code give a filter with both lists null.
				result.Add(new ContactFilter(Instance, Xid, InstanceOrXid, ContactBaseTypeEnum.Unknown));
			}

			return result;
		} // GetUniqueFilters()

		#endregion Required IDatabase.ITableFilter Implementations
	} // ContactFilter
}
