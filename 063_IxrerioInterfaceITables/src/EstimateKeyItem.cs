using System.Runtime.Serialization;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
   /// <summary>
   /// Serialized under the contract name "EstimateKey". Renaming it breaks existing data exchange.
   /// </summary>
   [DataContract(Name="EstimateKey")]
   public class EstimateKeyItem
   {
      /// <summary>
      /// Column names matching Profile and Name, for queries.
      /// </summary>
      public const string PROFILE = "profile";
      public const string NAME = "name";

      [DataMember]
      public string Profile { get; set; }
      
      [DataMember, NotNull]
      public string Name { get; set; }
   }
}
