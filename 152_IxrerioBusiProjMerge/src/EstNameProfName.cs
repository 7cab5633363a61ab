using System;
using System.Collections;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjMerge
{
   /// <summary>
   /// EstNameProfName is an object used to organize the estimate names and profile names.
   /// It also has the ability to compare two EstNameProfName objects for a sort.
   /// </summary>
   public class EstNameProfName : IComparer, IEquatable<EstNameProfName>
   {
      private String _estName;
      private String _profName;
      private String _profCode;

      /// <summary>
      /// Constructor with no parameters
      /// </summary>
      public EstNameProfName()
      {
         _estName = "";
         _profName = "";
         _profCode = "";
      }
        
      /// <summary>
      /// Constructor with values for estimate and profile names.
      /// </summary>
      /// <param name="estName"></param>
      /// <param name="profName"></param>
      public EstNameProfName(String estName, String profName, String profCode)
      {
         _estName = estName;
         _profName = profName;
         _profCode = profCode;
      }

       /// <summary>
       /// constructor that gets proj name and prof name from an estData object.
       /// </summary>
       /// <param name="estData"></param>
       public EstNameProfName([NotNull]EstData estData)
       {
           // This constructor leaves the profile code null, so ToString and comparisons see only
           // the name pair.
           _estName = estData.Info.ProjCode;
           _profName = estData.Xm8State.CoreTables.ProfileMethods.GetProfileName(estData.Info.ProfileCode);
       }


      /// <summary>
      /// Get or Set the estimate name.
      /// </summary>
      public String EstName
      {
         get { return _estName; }
         set { _estName = value; }
      }

      public String ProfCode
      {
         get { return _profCode; }
         set { _profCode = value; }
      }

      /// <summary>
      /// Determines whether one estimate name, profile name pair is greater than
      /// another, useful for the sorts.
      /// </summary>
      /// <param name="o1"></param>
      /// <param name="o2"></param>
      /// <returns></returns>
      public int Compare(object o1, object o2)
      {
         var e1 = o1 as EstNameProfName;
         var e2 = o2 as EstNameProfName;

         // A null or foreign object sorts after every EstNameProfName here. Comparison below puts
         // null first instead, so the two orders differ.
         if (e1 == null) return 1;
         if (e2 == null) return -1;

         return Comparison(e1, e2);
      }

      public static int Comparison([CanBeNull]EstNameProfName e1, [CanBeNull]EstNameProfName e2)
      {
         //Do reference equality first
         if (((object)e1 == null) && ((object)e2 == null)) return 0;

         if ((object)e1 == null) return -1;

         if ((object)e2 == null) return 1;

         // Orders by estimate name, then by profile name. The profile code is never compared. A
         // null name on e1 throws when the names differ or the profile names are compared.
         return e1._estName == e2._estName 
                   ? e1._profName.CompareTo(e2._profName) 
                   : e1._estName.CompareTo(e2._estName);
      }

      public override string ToString()
      {
         // Nulls are shown as empty text, so a null name and an empty name give the same string
         // and the same hash.
         String estName = _estName ?? "";
         String profName = _profName ?? "";
         return estName + " - " + profName;
      }

      #region Overrides of Object

      public override Boolean Equals(object obj)
      {
          if (!(obj is EstNameProfName)) return false;

          // Equality goes through Comparison, so two objects are equal when estimate and profile
          // names match, whatever their codes.
          return this == (EstNameProfName)obj;
      }

      #region Implementation of IEquatable<EstNameProfName>

      public Boolean Equals(EstNameProfName other)
      {
          // Checks the same two names as Comparison, with reference handling done by string ==.
          return (object)other != null && _estName == other._estName && _profName == other._profName;
      }

      #endregion

      public override Int32 GetHashCode()
      {
          // The hash comes from "estName - profName". For example, ("A","B") hashes the text "A -
          // B". Objects with equal names therefore share a hash, as Equals requires.
          return ToString().GetHashCode();
      }

      #endregion

      public static bool operator !=(EstNameProfName o1, EstNameProfName o2)
      {
          // Null is equal only to null, because Comparison returns 0 only when both sides are
          // null.
          return Comparison(o1,o2) !=0;
      }

      public static bool operator ==(EstNameProfName o1, EstNameProfName o2)
      {
          return Comparison(o1, o2) == 0;
      }

      /// <summary>
      /// Creates a new object that is a copy of the current instance.
      /// </summary>
      /// <returns>
      /// A new object that is a copy of this instance.
      /// </returns>
      /// <filterpriority>2</filterpriority>
      public EstNameProfName Copy()
      {
          // Makes a shallow copy. Strings are immutable, so the copy cannot change the original.
          return new EstNameProfName(_estName,_profName,_profCode);
      }
   }
}
