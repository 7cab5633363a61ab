/*
 * Holds the state object and estimate data passed to the constructor as settable properties,
 * giving the admin import view its data without any logic of its own.
 */
using Core.Busi;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    public class AdminInfoImportModel : IModel
    {
        public AdminInfoImportModel(Xm8State state, EstData estimateData)
        {
            State = state;
            EstimateData = estimateData;
        }
        #region Bindable Properties
        public EstData EstimateData { get; set; }
        public Xm8State State { get; set; }
        #endregion
    }
}
