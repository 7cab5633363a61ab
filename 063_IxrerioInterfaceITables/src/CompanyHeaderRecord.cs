using System;
using System.Runtime.Serialization;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Interface.ITables
{
   public class CompanyHeaderSelectionItem
   {
      public string Profile { get; set; }
      public string Code { get; set; }
      public string Name { get; set; }
   } // CompanyHeaderSelectionItem

   public class CompanyHeaderDocData
   {
      public byte[] DocBytes;
      public string Code;
      public string Name;

      /// <summary>
      /// Null DocBytes counts as success with a null doc, so callers must check doc as well as the
      /// result; false comes only from a failed Load.
      /// </summary>
      public bool ToDoc([CanBeNull]out CompanyHeaderDoc doc)
      {
         if (DocBytes == null)
         {
            doc = null;
            return true;
         }

         doc = new CompanyHeaderDoc();
         if (doc.Load(DocBytes, true) == false)
         {
            doc = null;
            return false;
         }

         return true;
      }
      
      /// <summary>
      /// A null doc returns false and leaves the fields alone; otherwise Code and Name are set
      /// before the save, so they change even when the save fails.
      /// </summary>
      public bool FromDoc([CanBeNull]CompanyHeaderDoc doc)
      {
         if (doc == null)
            return false;
         
         Code = doc.Code;
         Name = doc.Name;

         // Save the doc to a byte[]
         return XactDoc.Save(doc, out DocBytes);
      }
   }// CompanyHeaderDocData

   [Serializable]
   [DataContract]
   public class CompanyHeaderKey
   {
      [DataMember]
      public readonly string Profile;

      [DataMember]
      public readonly string Code;

      /// <summary>
      /// This constructor leaves both fields null, and ToString then gives "|".
      /// </summary>
      public CompanyHeaderKey()
      {
      }

      public CompanyHeaderKey(string profile, string code)
      {
         Profile = profile;
         Code = code;
      }

      public override string ToString()
      {
         return string.Format("{0}|{1}", Profile, Code);
      }
   } // CompanyHeaderKey
}
