/*
 * A data-contract key that names an estimate by profile and name. It has a queued string form for
 * saving and loading, and ToKey gives a "profile|name" form.
 */
using System.Runtime.Serialization;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   [DataContract(Name="EstimateKey")]
   public class EstimateKeyItem
   {
      public const string PROFILE = "profile";
      public const string NAME = "name";

      [DataMember]
      public string Profile { get; set; }
      
      [DataMember, NotNull]
      public string Name { get; set; }

      // The key-string form the mobile estimate keys build on (EstimateNameKey): Profile, then Name.
      public virtual string SaveToString(ref string text)
      {
         // LoadFromString dequeues in this same order, so swapping these two lines would swap the
         // fields on reload.
         KeyString.Enqueue(Profile, ref text);
         return KeyString.Enqueue(Name, ref text);
      }

      /// <summary>
      /// On failure it returns false with reason set; if only the second dequeue fails, Profile has
      /// already been overwritten.
      /// </summary>
      public virtual bool LoadFromString(ref string text, out string reason)
      {
         string tmp;
         if (false == KeyString.Dequeue(ref text, out tmp, out reason)) return false;
         Profile = tmp;
         if (false == KeyString.Dequeue(ref text, out tmp, out reason)) return false;
         Name = tmp;
         return true;
      }

      /// <summary>
      /// Null parts print as empty, so profile "P1" with name "Roof" gives "P1|Roof".
      /// </summary>
      public string ToKey()
      {
         return string.Format("{0}|{1}", Profile, Name);
      }
   }
}
