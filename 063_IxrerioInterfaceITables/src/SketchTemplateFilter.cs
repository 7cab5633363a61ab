/*
 * Holds the query filter for sketch templates. It adds a list of codes and an optional system flag
 * to the instance/xid filter it inherits. The copy constructor copies the code list into a new
 * list, and the other constructors keep the caller's list. GetUniqueFilters splits one filter into
 * single-code filters that keep the instance, xid, either-or flag and IsSystem. LeafValue reads
 * and writes Codes through the helpers it inherits.
 */
using System;
using System.Runtime.Serialization;

using Core.Data.Res;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	[Serializable]
	[DataContract]
	public class SketchTemplateFilter : InstanceOrXidFilter
	{
		[ DataMember ]
		public System.Collections.Generic.List <String>	Codes;
		[ DataMember ]
		public bool?									IsSystem;


		public SketchTemplateFilter()
		{
		}


		/// <summary>
		/// A null peer passes null instance and xid and false to the base, then returns early, so
		/// Codes and IsSystem stay null.
		/// </summary>
		public SketchTemplateFilter ( SketchTemplateFilter peer )
			: base (peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false)
		{
			if ( peer == null )
				return;

			if ( peer.Codes != null )
				Codes	= new System.Collections.Generic.List<String> ( peer.Codes );

			IsSystem	=	peer.IsSystem;
		}


		/// <summary>
		/// A single code is wrapped in a one-element list. A null code gives null Codes, not a list
		/// that holds null.
		/// </summary>
		public SketchTemplateFilter ( int? instance, long? xid, bool instanceOrXid, String code, bool? isSystem = null )
			: this ( instance, xid, instanceOrXid, code == null ? null : new System.Collections.Generic.List <String> ( new String [] { code } ), isSystem )
		{
		}


		/// <summary>
		/// The codes list is stored by reference, so later changes to the caller's list show
		/// through this filter.
		/// </summary>
		public SketchTemplateFilter ( int? instance, long? xid, bool instanceOrXid = false, System.Collections.Generic.List <String> codes = null, bool? isSystem = null )
			: base ( instance, xid, instanceOrXid )
		{
			Codes	= codes;
			IsSystem = isSystem;
		}


		public override ITableFilter ConstructICopy ( )
		{
			return new SketchTemplateFilter ( this );
		}


		public override Object LeafValue
		{
			get
			{
				return GetLeafValue ( Codes );
			}

			set
			{
				SetLeafValue ( ref Codes, value as String );
			}
		}


		public override System.Collections.Generic.List <ITableFilter> GetUniqueFilters ( )
		{
			System.Collections.Generic.List <ITableFilter> ret = new System.Collections.Generic.List <ITableFilter> ( );

			// Example: Codes ["A","B"] gives two filters, one with Codes ["A"] and one with ["B"].
			// Null Codes gives one filter whose Codes is null, and an empty list gives no filters.
			if ( Codes != null )
				foreach ( String vCode in Codes )
					ret.Add ( new SketchTemplateFilter ( Instance, Xid, InstanceOrXid, vCode, IsSystem ) );
			else
				ret.Add ( new SketchTemplateFilter ( Instance, Xid, InstanceOrXid, (String)null, IsSystem ) );

			return ret;
		}
	}
}
