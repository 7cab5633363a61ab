/*
 * Adds optional lists of codes and grouping types to the instance, xid and profile filter. The
 * single-value constructors take the code before the type, turn a null code or
 * GroupingType.Unknown into a null list, and chain to the list constructor. The copy constructor
 * also passes on the profile and gives the copy its own lists. GetUniqueFilters loops over codes
 * in the outer loop and types in the inner loop.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Jalterel.Core.Project;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Filter for the GroupCode table.
	/// </summary>
	//////////////////////////////
	[DataContract]
	[Serializable]
	public class GroupCodeFilter : InstanceOrXidProfileFilter
	{
		[DataMember]
		public List<GroupingType> Types;

		[DataMember]
		public List<String> Codes;

		public GroupCodeFilter()
		{
		}

		public GroupCodeFilter(GroupCodeFilter peer)
			: base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false, peer?.Profile) // Base does not use the Type option, so it's done here.
		{
			// A null peer leaves Profile, Codes and Types null.
			if (peer == null)
				return;

			if (peer.Types != null)
				Types = new List<GroupingType>(peer.Types);

			if (peer.Codes != null)
				Codes = new List<String>(peer.Codes);
		} // GroupCodeFilter()

		/// <summary>
		/// Unknown becomes a null types list rather than a list holding Unknown.
		/// </summary>
		public GroupCodeFilter(int? instance, long? xid, bool instanceOrXid, string profile, String code, GroupingType type)
			: this(instance, xid, instanceOrXid, profile, code, type == GroupingType.Unknown? null: new List<GroupingType>(new GroupingType[] { type } ))
		{
		}

		/// <summary>
		/// A null code becomes a null codes list.
		/// </summary>
		public GroupCodeFilter(int? instance, long? xid, bool instanceOrXid, string profile, String code, List<GroupingType> types = null)
			: this(instance, xid, instanceOrXid, profile, code == null? null: new List<string>(new string[]{ code }), types)
		{
		}

		public GroupCodeFilter(int? instance, long? xid, bool instanceOrXid = false, string profile = null, List<String> codes = null, List<GroupingType> types = null)
			: base(instance, xid, instanceOrXid, profile)
		{
			// Both lists are stored by reference, not copied.
			Codes = codes;
			Types = types;
		} // GroupCodeFilter()

		#region Required IDatabase.ITableFilter Implementations
		//////////////////////////////

		public override ITableFilter ConstructICopy()
		{
			return new GroupCodeFilter(this);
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
			var result = new List<ITableFilter>();
			// Codes {c1,c2} with Types {T1} give (c1,T1) and (c2,T1). Null Codes with Types
			// {T1,T2} give two filters with null codes. Both null give one filter. An empty Codes
			// list gives no filters.
			if (Codes != null)
			{
				foreach (var code in Codes)
				{
					if (Types != null)
					{
						foreach (var type in Types)
						{
							result.Add(new GroupCodeFilter(Instance, Xid, InstanceOrXid, Profile, code, type));
						}
					}
					else
					{
						result.Add(new GroupCodeFilter(Instance, Xid, InstanceOrXid, Profile, code, (List<GroupingType>)null));
					}
				}
			}
			else if ( Types != null)
			{
				foreach (var type in Types)
				{
					result.Add(new GroupCodeFilter(Instance, Xid, InstanceOrXid, Profile, null, type));
				}
			}
			else
			{
				// The casts select the list constructor, so the result has both lists null.
				result.Add(new GroupCodeFilter(Instance, Xid, InstanceOrXid, Profile, (List<String>)null, (List<GroupingType>)null));
			}

			return result;
		} // GetUniqueFilters()
		#endregion Required IDatabase.ITableFilter Implementations
	} // GroupCodeFilter
}
