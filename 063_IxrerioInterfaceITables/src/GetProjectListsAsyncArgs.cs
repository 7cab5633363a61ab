/*
 * A data-contract argument that carries the estimate selection items for a project-list request.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Ixrerio.Interface.ITables
{
   [DataContract]
   public class GetProjectListsAsyncArgs
   {
      [DataMember]
      public IEnumerable< EstimateSelectionItem > EstimateItems { get; set; }
   }
}
