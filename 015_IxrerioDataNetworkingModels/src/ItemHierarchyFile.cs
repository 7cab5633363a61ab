/*
 * Pairs an item hierarchy file name with its modification time.
 */
using System;

namespace Ixrerio.Data.NetworkingModels
{
    public class ItemHierarchyFile
    {
        public string Name { get; set; }
        public DateTime ModifiedData { get; set; }// UTC
    }
}
