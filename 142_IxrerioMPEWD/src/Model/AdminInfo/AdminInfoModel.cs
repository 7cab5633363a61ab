/*
 * Wraps an EDPL for a claim-manager view that also serves as an inspection model. The EDPL's ED
 * goes to the base model and the EDPL itself is kept in EdPl. State exposes the Xm8State of the
 * base model's EstData, and Template is always an empty string.
 */
namespace Ixrerio.MP.EWD.Model.AdminInfo
{
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Interface.ITables;
    using Core.Sys;
    using System;

    public class AdminInfoModel : Ixrerio.MP.ClaimManager.Model.ClaimManagerModel, IInspectionModel
    {
        [NotNull]
        public IXm8State State
        {
            get
            {
                return EstData.Xm8State;
            }
        }

        [NotNull]
        public EDPL EdPl { get; private set; }

        public AdminInfoModel([NotNull] EDPL edPl, System.Windows.Threading.Dispatcher dispatcher) : base (edPl.ED)
        {
            EdPl = edPl;
            if (edPl == null)
            {
                throw new System.ArgumentNullException("edPl");
            }
        }

        public override string Template
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
