/*
 * Keeps one export record as attributes of an XML element: its date, returned date, item count,
 * export ID and the returned, canceled and unknown-export flags. Each property reads or writes its
 * attribute on every call through the base Read and Write helpers with the static tags, so no
 * value is cached here. The interface view trades plain DateTime values by wrapping and unwrapping
 * the XWDateTime properties. GetKey offers the export ID as the record's key.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
   public class ExportContentsItemsRecordDoc : XactDocContained, IExportContentsItemsRecordDoc
   {

      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXPORTRECORD"); // EXPORTRECORD
      private static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date"); // date
      private static readonly XMLTag ATTR_RETURNED_DATE = XMLTagStrings.GetTag("returnedDate"); // returnedDate
      private static readonly XMLTag ATTR_COUNT = XMLTagStrings.GetTag("count"); // count
      private static readonly XMLTag ATTR_EXPORT_ID = XMLTagStrings.GetTag("exportID"); // exportID
      private static readonly XMLTag ATTR_RETURNED = XMLTagStrings.GetTag("returned"); // returned
      private static readonly XMLTag ATTR_CANCELED = XMLTagStrings.GetTag("canceled"); // canceled
      private static readonly XMLTag ATTR_UNKNOWN_EXPORT = XMLTagStrings.GetTag("unknownExport"); // unknownExport


      /// <summary>
      /// The same tag is handed to the base here and returned by EleTag, so both name the element
      /// EXPORTRECORD.
      /// </summary>
      public ExportContentsItemsRecordDoc() : base( TAG_NAME )
      {
      }

      #region attributes
      DateTime IExportContentsItemsRecordDoc.Date
      {
         get { return Date.DateTime; }
         // Values set through the interface are wrapped with SaveFormat.Date before they are
         // written.
         set { Date = new XWDateTime( value, SaveFormat.Date ); }
      }

      DateTime IExportContentsItemsRecordDoc.ReturnedDate
      {
         // This dereferences the class property, which is null while Returned is false, so the
         // interface getter expects Returned to be set first.
         get { return ReturnedDate.DateTime; }
         set { ReturnedDate = new XWDateTime( value, SaveFormat.Date ); }
      }

      public XWDateTime Date
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get { return ReadDateTime( ATTR_DATE ); }
         set { Write( ATTR_DATE, value ); }
      }

      public XWDateTime ReturnedDate
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get {
            // The stored returnedDate attribute is hidden unless Returned is true, so a date
            // written while Returned is false reads as null until Returned is set.
            if( !Returned ) {
               return null;
            }
            return ReadDateTime( ATTR_RETURNED_DATE );
         }
         // Writing a date does not set Returned; callers set both.
         set { Write( ATTR_RETURNED_DATE, value ); }
      }

      public int Count
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get { return ReadInt( ATTR_COUNT ); }
         set { Write( ATTR_COUNT, value ); }
      }

      public string ExportID
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get { return ReadString( ATTR_EXPORT_ID ); }
         set { Write( ATTR_EXPORT_ID, value ); }
      }

      public bool Returned
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get { return ReadBool( ATTR_RETURNED ); }
         set { Write( ATTR_RETURNED, value ); }
      }

      public bool Canceled
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get { return ReadBool( ATTR_CANCELED ); }
         set { Write( ATTR_CANCELED, value ); }
      }
      public bool UnknownExport
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required )]
         get { return ReadBool( ATTR_UNKNOWN_EXPORT ); }
         set { Write( ATTR_UNKNOWN_EXPORT, value ); }
      }
      #endregion

      protected override XMLTag EleTag => TAG_NAME;

      /// <summary>
      /// The export ID doubles as the key, so records with the same export ID share a key.
      /// </summary>
      public override string GetKey()
      {
         return ExportID;
      }

   }
}
