/*
 * Wraps one DESIRED_PROFILE element of an XactDoc tree and exposes its id and version attributes
 * as typed properties, read and written through the base class; SameAs compares two entries by
 * those two attributes.
 */
using System;

using Core.Sys;

namespace Core.Data
{
   public class DesiredProfileDoc : XactDoc
   {
      #region Constructors
      
      public DesiredProfileDoc() 
         : base(TAG_ID)
      {}

      public DesiredProfileDoc(DesiredProfileDoc peer) 
         : base(peer)
      {}

      public DesiredProfileDoc(XactDoc parent) 
         : base(parent, TAG_ID)
      {}
   
      #endregion Constructors

      #region XactDoc overrides

      protected override XMLTag EleTag { get { return TAG_ID; } }

      #endregion

      #region Accessors

      public Int32 ID
      {
         get              { return ReadInt(ATTR_ID); }
         set              { Write(ATTR_ID, value); }
      }

      public string StoredVersion
      {
         get              { return ReadString(ATTR_VERSION); }
         set              { Write(ATTR_VERSION, value); }
      }

      #endregion

      #region Methods

      public void Assign(DesiredProfileDoc peer)
      {
         base.Assign(peer);
      }

      /// <summary>
      /// Entries are equal when ID and StoredVersion match; other attributes are not compared, and
      /// the version strings compare ordinally, so a difference in letter case makes them unequal.
      /// </summary>
      public bool SameAs(
         [NotNull()]       DesiredProfileDoc peer)
      {
         if (ID != peer.ID)
            return false;

         if (StoredVersion != peer.StoredVersion)
            return false;

         return true;
      }

      #endregion

      #region Data

      /// <summary>
      /// Element and attribute tags, looked up once for the type.
      /// </summary>
      private static readonly XMLTag TAG_ID      = XMLTagStrings.GetTag("DESIRED_PROFILE");
      private static readonly XMLTag ATTR_ID     = XMLTagStrings.GetTag("id");
      private static readonly XMLTag ATTR_VERSION= XMLTagStrings.GetTag("version");

      #endregion

   }
}
