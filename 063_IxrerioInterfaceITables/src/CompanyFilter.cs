/*
 * Adds optional lists of company types and codes to the instance/xid filter, and can split itself
 * into filters that each hold at most one type and one code. The single-value constructors wrap a
 * type or code into a one-element list, or a null list, and chain to the list constructor. The
 * copy constructor gives the copy its own lists, and ConstructICopy uses it. GetUniqueFilters
 * builds the cross product of types and codes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
	/// <summary>
	/// Filter for the Company table.
	/// </summary>
	//////////////////////////////
	[DataContract]
	[Serializable]
	public class CompanyFilter : InstanceOrXidFilter
	{
		[DataMember]
		public List<String> Types;

		[DataMember]
		public List<String> Codes;

		public CompanyFilter()
		{
		}

		/// <summary>
		/// A null peer gives base null instance, null xid and false, and returns with both lists
		/// still null.
		/// </summary>
		public CompanyFilter(CompanyFilter peer)
			: base(peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false) // Base does not use the Type option, so it's done here.
		{
			if (peer == null)
				return;

			// New lists are made so that changing the copy's lists leaves the peer's unchanged.
			if (peer.Types != null)
				Types = new List<String>(peer.Types);

			if (peer.Codes != null)
				Codes = new List<String>(peer.Codes);
		} // CompanyFilter()

		/// <summary>
		/// A null code becomes a null list, not a one-element list holding null.
		/// </summary>
		public CompanyFilter(int? instance, long? xid, bool instanceOrXid, String type, String code)
			: this(instance, xid, instanceOrXid, type, code == null? null: new List<string>(new string[]{ code }))
		{
		}

		/// <summary>
		/// A null type becomes a null list in the same way.
		/// </summary>
		public CompanyFilter(int? instance, long? xid, bool instanceOrXid, String type, List<String> codes = null)
			: this(instance, xid, instanceOrXid, type == null? null: new List<String>(new string[] { type }), codes)
		{
		}

		public CompanyFilter(int? instance, long? xid, bool instanceOrXid = false, List<String> types = null, List<String> codes = null)
			: base(instance, xid, instanceOrXid)
		{
			// The lists are stored by reference, so later changes by the caller show through this
			// filter.
			Types = types;
			Codes = codes;
		} // CompanyFilter()

		#region Required IDatabase.ITableFilter Implementations
		//////////////////////////////

		public override ITableFilter ConstructICopy()
		{
			return new CompanyFilter(this);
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
			// Types {A,B} and Codes {1,2,3} give six filters, (A,1) through (B,3). Types {A} with
			// null Codes gives one. Both null give one filter with only instance and xid. An empty
			// but non-null Types list gives no filters at all.
			var result = new List<ITableFilter>();
			if (Types != null)
			{
				foreach (var type in Types)
				{
					if (Codes != null)
					{
						foreach (var code in Codes)
						{
							result.Add(new CompanyFilter(Instance, Xid, InstanceOrXid, type, code));
						}
					}
					else
					{
						// The cast picks the list overload, because a bare null would match both
						// the string and the list constructor.
						result.Add(new CompanyFilter(Instance, Xid, InstanceOrXid, type, (List<String>)null));
					}
				}
			}
			else if (Codes != null)
			{
				foreach (var code in Codes)
				{
					result.Add(new CompanyFilter(Instance, Xid, InstanceOrXid, null, code));
				}
			}
			else
			{
				// The casts select the list constructor, so the result has both lists null.
				result.Add(new CompanyFilter(Instance, Xid, InstanceOrXid, (List<String>)null, (List<String>)null));
			}

			return result;
		} // GetUniqueFilters()

		#endregion Required IDatabase.ITableFilter Implementations
	} // CompanyFilter
}
