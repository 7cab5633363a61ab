/*
 * A plain holder pairing a name with a description; neither property is checked or given a
 * default.
 */
using Jalterel.Core.Pricelist;
using Core.Data;
using Core.Data.XCMil;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
    public class XpertAliasSelectionItem
    {
        public string Name { get; set; }
        public string Desc { get; set; }
    }

}
