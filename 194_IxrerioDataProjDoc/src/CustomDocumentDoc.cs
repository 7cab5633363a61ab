/*
 * Wraps a CUSTOM_DOC XML element for one custom document, keeping its file name, path, state and
 * raw file bytes as attributes read and written through the XactDoc base. The constructors create
 * a fresh element, copy a peer, or create the element under a parent document, and EleTag reports
 * the same tag they pass. GetDescription is a static helper that turns a file extension into a
 * label without touching any instance.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
   [ClassCertified(NoMonetaryCalculations = true)]
   public class CustomDocumentDoc : XactDoc {
      // ### tag names          
      internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOM_DOC");

      // ### attribute names
      internal static readonly XMLTag ATTR_FILE = XMLTagStrings.GetTag("file");
      internal static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");
      internal static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
      /// <summary>
      /// The byte content uses an external-file tag, unlike the three plain attribute tags above
      /// it.
      /// </summary>
      internal static readonly XMLTag ATTR_FILE_BYTES = XMLTagStrings.GetExternalFileTag("fileBytes");

      //---------------------------------------------------
      public CustomDocumentDoc()
         : base(CustomDocumentDoc.TAG_NAME) {
      }
      //---------------------------------------------------
      public CustomDocumentDoc(CustomDocumentDoc peer)
         : base(peer) {
      }
      //---------------------------------------------------
      public CustomDocumentDoc(XactDoc parent)
         : base(parent, CustomDocumentDoc.TAG_NAME) {
      }
      //---------------------------------------------------
      public void Assign(CustomDocumentDoc peer) {
         // Only the base copy runs, since this class keeps no instance fields and every property
         // lives in the base element's attributes.
         base.Assign(peer);
      }
      //---------------------------------------------------
      public static string GetDescription([NotNull] string extension) {
         string docType = string.Empty;

         // The extension must include its leading dot and is lowercased before matching, so
         // ".XLSX" and ".xlsx" both give "Excel Template Document"; a null extension throws here.
         switch (extension.ToLower()) {
            case ".xlsx":
            case ".xls":
            case ".xlsm":
            case ".xlt":
               docType = "Excel ";
               break;
            case ".docx":
            case ".doc":
            case ".docm":
            case ".dot":
               docType = "Word ";
               break;
         }

         // docType carries its own trailing space, so an unmatched extension such as ".pdf" leaves
         // it empty and yields just "Template Document" with no leading space.
         return string.Format("{0}Template Document", docType);

      }
      //---------------------------------------------------
      protected override XMLTag EleTag {
         get {
            return CustomDocumentDoc.TAG_NAME;
         }
      }
      //---------------------------------------------------
      public string File {
         get { return base.ReadString(CustomDocumentDoc.ATTR_FILE); }
         set { base.Write(CustomDocumentDoc.ATTR_FILE, value); }
      }
      //---------------------------------------------------
      public string Path {
         get { return base.ReadString(CustomDocumentDoc.ATTR_PATH); }
         set { base.Write(CustomDocumentDoc.ATTR_PATH, value); }
      }
      //---------------------------------------------------
      public string State {
         get { return base.ReadString(CustomDocumentDoc.ATTR_STATE); }
         set { base.Write(CustomDocumentDoc.ATTR_STATE, value); }
      }
      //---------------------------------------------------
      [CanBeNull]
      public byte[] FileBytes {
         // The getter passes null as the default value, so callers must handle a null array.
         get { return base.ReadByteArray(CustomDocumentDoc.ATTR_FILE_BYTES, null); }
         set { base.Write(CustomDocumentDoc.ATTR_FILE_BYTES, value, "", false); }
      }
   }
}
