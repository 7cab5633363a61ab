/*
 * Joins a user profile data selection item with its document held as an XactDoc and converts it to
 * and from UserProfileDataData bytes. Doc is created on first access. ToData saves it to bytes,
 * and FromData loads the bytes into it before copying the item fields from the data.
 */
using System;

using Core.Data.Res;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Interface.IDatabase;

namespace Ixrerio.Interface.ITables
{
	public class UserProfileDataRecord : UserProfileData2SelectionItem
	{
		private XactDoc _doc;


		public UserProfileDataRecord ( )
		{
		}


		/// <summary>
		/// Copies the peer's document, so the two records do not share it.
		/// </summary>
		public UserProfileDataRecord ( UserProfileDataRecord peer )
			: base ( peer )
		{
			if ( peer != null )
			{
				if ( peer._doc != null )
				{
					_doc = new XactDoc ( peer._doc );
				}
			}
		}


		public UserProfileDataRecord ( UserProfileData2SelectionItem item, XactDoc doc )
			: base ( item )
		{
			_doc = doc;
		}


		public XactDoc Doc
		{
			get { return _doc ?? ( _doc = new XactDoc ( ) ); }
			set { _doc = value; }
		}


		public override int Compare ( ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal )
		{
			if ( fields == FieldsToCompareEnum.All )
			{
				// Under All, an other of another type returns 1. The raw fields are compared, so
				// no documents are created, and the base fields break ties.
				if ( ! ( other is UserProfileDataRecord record ) )
					return 1;

				int retVal = InstanceKey.CompareXactDocs ( _doc, record._doc );

				if ( retVal != 0 )
					return retVal;
			}

			return base.Compare ( other, fields, comparisonType );
		}


		public Boolean ToData ( out UserProfileDataData data, out String reason )
		{
			if ( ! Doc.Save ( out Byte [ ] bytes, true ) )
			{
				data	= null;
				reason	= RS.COULD_NOT_SAVE_XML;

				return false;
			}

			// The new data object keeps the saved byte array by reference.
			data		= new UserProfileDataData ( this, bytes );
			reason	= null;

			return true;
		}


		public Boolean FromData ( UserProfileDataData data, out String reason )
		{
			// data must not be null, since its bytes are read directly.
			if ( ! Doc.Load ( data.DocBytes, true ) )
			{
				// The reason comes from the document's own last error. The item fields are left as
				// they were.
				reason = Doc.LastErrorMsg;

				return false;
			}

			LoadFrom ( data );

			reason = null;

			return true;
		}
	}
}
