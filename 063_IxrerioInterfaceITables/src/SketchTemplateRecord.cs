/*
 * Joins a sketch template selection item with its template document and converts it to and from
 * the stored SketchTemplateData bytes. ToData saves Doc to bytes. FromData first tries to load the
 * bytes as a template document. If that fails, it loads them as a zip archive and wraps the
 * result. Only after the document loads does it copy the item fields from the data. Doc is created
 * on first access.
 */
using System;

using Ixrerio.Data;

using Core.Data;
using Core.Data.Res;

using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.Zip;
using Core.Sys.ScaledXML;

namespace Ixrerio.Interface.ITables
{
	public class SketchTemplateRecord : SketchTemplateSelectionItem
	{
		private SketchTemplateDoc	_doc;


		public SketchTemplateRecord ( )
			: base ( )
		{
		}


		/// <summary>
		/// Copies the peer's document through its copy constructor, so the two records do not share
		/// one document.
		/// </summary>
		public SketchTemplateRecord ( SketchTemplateRecord peer )
			: base ( peer )
		{
			if ( peer != null )
				if ( peer._doc != null )
					_doc = new SketchTemplateDoc ( peer._doc );
		}


		/// <summary>
		/// The document is kept by reference, not copied.
		/// </summary>
		public SketchTemplateRecord ( SketchTemplateSelectionItem item, SketchTemplateDoc doc )
			: base ( item )
		{
			_doc = doc;
		}


		public SketchTemplateDoc Doc
		{
			get
			{
				// This never returns null: the first read creates an empty document. So ToData on
				// a new record saves an empty document.
				return _doc ?? ( _doc = new SketchTemplateDoc ( ) );
			}

			set
			{
				_doc = value;
			}
		}


		public override int Compare ( ITableKey other, FieldsToCompareEnum fields, StringComparison comparisonType = StringComparison.Ordinal )
		{
			if ( fields == FieldsToCompareEnum.AllFields )
			{
				// Under AllFields, an other that is not a record compares as less than this one.
				// Otherwise the documents decide first and the base fields break ties.
				if ( ! ( other is SketchTemplateRecord record ) )
					return 1;

				// Reads the raw field so that comparing does not create empty documents.
				int retVal	= InstanceKey.CompareXactDocs ( _doc, record._doc );

				if ( retVal != 0 )
					return retVal;
			}

			return base.Compare ( other, fields, comparisonType );
		}


		public Boolean ToData ( out SketchTemplateData data, out String reason )
		{
			if ( ! Doc.Save ( out Byte [ ] bytes, true ) )
			{
				data	= null;
				reason	= RS.COULD_NOT_SAVE_XML;

				return false;
			}

			data	= new SketchTemplateData ( this, bytes );
			reason	= null;

			return true;
		}


		public Boolean FromData ( SketchTemplateData data, out String reason )
		{
			if ( data == null )
			{
				reason = RS.COULD_NOT_LOAD_FROM_NULL_BYTES;

				return false;
			}

			if ( ! Doc.Load ( data.DocBytes, true ) )
			{
				// Fallback path: the bytes are read as a zip archive holding a file with this
				// fixed internal name. On success that document replaces Doc.
				Document doc = new Document { InternalFilename = "sketch_templates.template.xml" };

                if ( ! doc.LoadZip ( data.DocBytes ) )
				{
					reason = RS.COULD_NOT_LOAD_XML_FROM_TABLE ( $"{Data.Res.RS.SKETCH_TEMPLATE} {data.ToString ( )}" );

					return false;
				}

				Doc = new SketchTemplateDoc ( doc );

			}

			// Item fields are copied only after a document has loaded, so on either failure the
			// key and description stay as they were.
			LoadFrom ( data );

			reason = null;

			return true;
		}
	}


}
