/*
 * Holds the change items for an automatic run; they are set once in the constructor and are
 * read-only from outside.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class RunAutoModel : IModel
    {
        public RunAutoModel( [NotNull] GlobalEstChangesItems geci )
        {
            ChangeItems = geci;
        }

        [NotNull] public GlobalEstChangesItems ChangeItems { get; private set; }
    }
}
