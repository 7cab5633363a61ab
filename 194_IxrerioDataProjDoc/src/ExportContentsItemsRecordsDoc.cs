/*
 * Holds the export records as children of one element. Items builds a typed list view over this
 * container on first use and keeps it, and DestroySubElements drops that view so the next Items
 * call makes a new one. CreateItem only makes a detached record, which the caller fills in and
 * adds through Items.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
   public class ExportContentsItemsRecordsDoc : XactDocContainer<ExportContentsItemsRecordDoc>, IExportContentsItemsRecordsDoc, ICollectionDoc<IExportContentsItemsRecordDoc>
   {

      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXPORTRECORDS"); // EXPORTRECORDS
      private XactDoc.XactDocList<IExportContentsItemsRecordDoc, ExportContentsItemsRecordDoc> _exportContentsItemsRecordsDoc;

      public ExportContentsItemsRecordsDoc() : base( TAG_NAME )
      {
      }


      public ExportContentsItemsRecordsDoc( XactDoc parent ) : base( parent, TAG_NAME )
      {
      }

      protected override XMLTag EleTag => TAG_NAME;

      public IList<IExportContentsItemsRecordDoc> Items => _exportContentsItemsRecordsDoc ?? (_exportContentsItemsRecordsDoc = new XactDoc.XactDocList<IExportContentsItemsRecordDoc, ExportContentsItemsRecordDoc>(this));

      public IExportContentsItemsRecordDoc CreateItem()
      {
         return new ExportContentsItemsRecordDoc();
      }
      protected override void DestroySubElements()
      {
         _exportContentsItemsRecordsDoc = null;
      }
   }
}
