using Core.Sys.Windows;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Core.Data;

using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Core.MP.Model; 
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class ActModel : IModel
    {
        readonly GlobalEstChangesReturn _ret;

        /// <summary>
        /// ret must not be null; FillGlobalEstChangesReturn writes into it.
        /// </summary>
        public ActModel ( [NotNull] GlobalEstChangesReturn ret )
        {
            _ret = ret;
        }

        public void FillGlobalEstChangesReturn()
        {
            // The option, its "+" symbol and the changed flag are set together so the return
            // describes a single add.
            _ret.ActivityOptionSelected = GlobalEstChangesReturn.ActivityOption.ChangeTo;
            _ret.ActivityStringSelected = "+";
#if false // GlobalEstChangesReturn has no activity-changed flag, and nothing creates ActModel.
            _ret.ActChanged = true;
#endif
        }
    }
}
