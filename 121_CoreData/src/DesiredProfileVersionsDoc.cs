/*
 * Represents a DESIRED_PROFILE_VERSIONS element: a last-modified timestamp plus a child list of
 * desired profile entries, held as a DesiredProfilesDoc created on first use. Serialization goes
 * through the base class. SameAs compares two instances entry by entry, and GetDesiredVersion
 * returns the stored version for a profile ID.
 */
using System;
using System.Runtime.Serialization;

using Core.Sys;

namespace Core.Data
{
   [Serializable]
   public class DesiredProfileVersionsDoc : XactDoc, ISerializable
   {
      #region Constructors
      
      public DesiredProfileVersionsDoc() 
         : base(TAG_ID)
      {}

      public DesiredProfileVersionsDoc(DesiredProfileVersionsDoc peer) 
         : base(peer)
      {}

      public DesiredProfileVersionsDoc(XactDoc parent) 
         : base(parent, TAG_ID)
      {}

      #endregion Constructors

      #region Serialization
      
      private DesiredProfileVersionsDoc(SerializationInfo info, StreamingContext c) 
         : base(info, c)
      {
      }

      void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
      {
         base.GetObjectData(info, context);
      }

      #endregion

      #region XactDoc overrides

      protected override XMLTag EleTag { get { return TAG_ID; } }

      #endregion

      #region Accessors

      public XWDateTime LastModified
      {
         get              { return ReadDateTime(ATTR_LAST_MODIFIED); }
         set              { Write(ATTR_LAST_MODIFIED, value); }
      }

      /// <summary>
      /// Creates the child list wrapper on first access and reuses it afterwards;
      /// DestroySubElements drops it so the next access builds a fresh one.
      /// </summary>
      public DesiredProfilesDoc DesiredProfiles
      {
         get              
         {
            if (_desiredProfiles == null)
               _desiredProfiles = new DesiredProfilesDoc(this);

            return _desiredProfiles;
         }

         // Copies the given list into the existing child through Assign rather than storing the
         // passed object.
         set
         {
            if (_desiredProfiles == null)
               _desiredProfiles = new DesiredProfilesDoc(this);

            _desiredProfiles.Assign(value); 
         }
      }

      #endregion

      #region Methods

      public void Assign(DesiredProfileVersionsDoc peer)
      {
         base.Assign(peer);
      }

      protected override void DestroySubElements()
      {
         _desiredProfiles  = null;
      }

      /// <summary>
      /// Checks LastModified only when asked, then the two counts, then looks up each local entry's
      /// ID in peer and compares ID and version; two lists of three entries match only if each
      /// local ID is found in peer with the same version.
      /// </summary>
      public bool SameAs(
         [NotNull()]       DesiredProfileVersionsDoc peer, 
                           bool includeLastModified)
      {
         if (includeLastModified && LastModified != peer.LastModified)
            return false;

         if (DesiredProfiles.Count != peer.DesiredProfiles.Count)
            return false;

         DesiredProfileDoc doc;

         if (DesiredProfiles.GetFirst(out doc))
         {
            do
            {
               DesiredProfileDoc peerDoc;
               if (!peer.DesiredProfiles.Get(doc.ID, out peerDoc))
                  return false;

               if (!doc.SameAs(peerDoc))
                  return false;

            } while (DesiredProfiles.GetNext(ref doc));

         }

         return true;
      }

      /// <summary>
      /// Returns the version of the first entry with that ID, or the empty string when no entry has
      /// it.
      /// </summary>
      public string GetDesiredVersion(int id)
      {
        DesiredProfileDoc doc;
        if (DesiredProfiles.Get(id, out doc))
          return doc.StoredVersion;

        return string.Empty;
      }

      #endregion

      #region Data

      private static readonly XMLTag TAG_ID           = XMLTagStrings.GetTag("DESIRED_PROFILE_VERSIONS");
      private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("last_modified");

      private DesiredProfilesDoc _desiredProfiles;

      #endregion

   }
}
