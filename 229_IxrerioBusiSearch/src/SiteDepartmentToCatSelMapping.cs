/*
 * Collects string keys mapped to SearchProcessor.CatSel values in a dictionary created by the
 * constructor, plus a UseCode flag; Add throws ArgumentException when the key is already present.
 */
using System.Collections.Generic;
using Core.Data;
using Jalterel.Core.Project;

namespace Ixrerio.Busi.Search
{
    public class SiteDepartmentToCatSelMapping
    {
        public Dictionary<string, SearchProcessor.CatSel> Map { get; set; }

        public bool UseCode { get; set; }

        public SiteDepartmentToCatSelMapping()
        {
            Map = new Dictionary<string, SearchProcessor.CatSel>();
        }

        public void Add(string key, SearchProcessor.CatSel value)
        {
            Map.Add(key, value);
        }
    }
}
