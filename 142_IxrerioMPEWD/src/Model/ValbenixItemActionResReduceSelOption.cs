/*
 * A selection option that pairs a display text and a name with integer ids.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    public class ValbenixItemActionResReduceSelOption
    {
        public string Display { get; set; }
        public string Name { get; set; }
        public List<int> Ids { get; set; }
    }
}
