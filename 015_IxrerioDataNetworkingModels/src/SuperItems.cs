/*
 * Wraps the super item list under a lowercase superitems property.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class SuperItems
    {
        public List<SuperItem> superitems { get; set; }
    }
}
