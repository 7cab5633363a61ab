/*
 * Holds the query filter for user profile data. It narrows the inherited instance, xid, user code
 * and profile filter by lists of data types and codes. The convenience constructors chain down to
 * the list constructor: a single code becomes a one-element list, and a single type becomes a
 * one-element list unless it is Unknown. GetUniqueFilters expands the two lists into one filter
 * per type and code pair, keeping every inherited field. LeafValue maps to Codes.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	[Serializable]
	[DataContract]
	public class UserProfileDataFilter : InstanceOrXidUserProfileFilter
	{
		[ DataMember ]
		public List <UserProfileDataType>	Types;
		[ DataMember ]
		public List <String>				Codes;


		public UserProfileDataFilter ( )
		{
		}


		/// <summary>
		/// With a null peer, the base gets nulls and false, and Types and Codes stay null.
		/// Otherwise both lists are copied into new lists.
		/// </summary>
		public UserProfileDataFilter ( UserProfileDataFilter peer )
			: base (peer?.Instance, peer?.Xid, peer?.InstanceOrXid ?? false, peer?.UserCode, peer?.Profile)
		{
			if ( peer == null )
				return;

			if ( peer.Types != null )
				Types	= new List <UserProfileDataType> ( peer.Types );

			if ( peer.Codes != null )
				Codes	= new List <String> ( peer.Codes );
		}


		/// <summary>
		/// A null code becomes null Codes rather than a list that holds null.
		/// </summary>
		public UserProfileDataFilter ( int? instance, long? xid, bool instanceOrXid, String userCode, String profile, UserProfileDataType type, String code )
			: this ( instance, xid, instanceOrXid, userCode, profile, type, code == null ? null : new List <String> ( new String [] { code } ) )
		{
		}


		/// <summary>
		/// Unknown becomes null Types, so this constructor cannot ask for Unknown as a type.
		/// </summary>
		public UserProfileDataFilter ( int? instance, long? xid, bool instanceOrXid, String userCode, String profile, UserProfileDataType type, List <String> codes = null )
			: this ( instance, xid, instanceOrXid, userCode, profile, type == UserProfileDataType.Unknown ? null : new List <UserProfileDataType> ( new UserProfileDataType [] { type } ), codes )
		{
		}


		/// <summary>
		/// Both lists are stored by reference and not copied.
		/// </summary>
		public UserProfileDataFilter ( int? instance, long? xid, bool instanceOrXid = false, String userCode = null, String profile = null, List <UserProfileDataType> types = null, List <String> codes = null )
			: base ( instance, xid, instanceOrXid, userCode, profile )
		{
			Types	= types;
			Codes	= codes;
		}


		public override ITableFilter ConstructICopy ( )
		{
			return new UserProfileDataFilter ( this );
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


		public override List <ITableFilter> GetUniqueFilters ( )
		{
			List <ITableFilter> ret = new List <ITableFilter> ( );

			// Types form the outer loop. Example: Types [A,B] with Codes ["x","y","z"] gives six
			// filters: A/x, A/y, A/z, then B/x, B/y, B/z. Types [A] with null Codes gives one
			// filter with only type A.
			if ( Types != null )
				foreach ( UserProfileDataType vType in Types )
					if ( Codes != null )
						foreach ( String vCode in Codes )
							ret.Add ( new UserProfileDataFilter ( Instance, Xid, InstanceOrXid, UserCode, Profile, vType, vCode ) );
					else
						ret.Add ( new UserProfileDataFilter ( Instance, Xid, InstanceOrXid, UserCode, Profile, vType ) );
			else if ( Codes != null )
				foreach ( String vCode in Codes )
					ret.Add ( new UserProfileDataFilter ( Instance, Xid, InstanceOrXid, UserCode, Profile, UserProfileDataType.Unknown, vCode ) );
			else
				ret.Add ( new UserProfileDataFilter ( Instance, Xid, InstanceOrXid, UserCode, Profile ) );

			return ret;
		}
	}
}
