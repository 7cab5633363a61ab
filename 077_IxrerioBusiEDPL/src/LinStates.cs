/*
 * Holds plain status flags for the fields named Cat, Sel, Act, IncrementalNo, Desc, Calc, Unit,
 * Age, DeprecType, Deprec, Recov, Qty and Cov. For each field it can record whether the value is
 * valid, whether it is empty and whether its changed event should be suppressed, plus error or
 * warning text. The constructor is the only logic; every member is an auto-property that other
 * code reads and writes directly.
 */
namespace Ixrerio.Busi.EDPL {
    public class LinStates {

        /// <summary>
        /// Marks the listed fields as empty. Every IsValid and SuppressChangedEvent flag, QtyIsNaN
        /// and DeprecIsWarning keep their default of false, and every string starts null.
        /// AgeIsEmpty and CovIsEmpty are not set here, so they also start false.
        /// </summary>
        public LinStates() {
            CatIsEmpty=true;
            SelIsEmpty=true;
            ActIsEmpty=true;
            IncrementalNoIsEmpty=true;
            DescIsEmpty = true;
            CalcIsEmpty=true;
            CalcErrorString=null;
            UnitIsEmpty=true;
            DeprecTypeIsEmpty = true;
            DeprecIsEmpty=true;
            RecovIsEmpty=true;
        }

        public bool CatIsValid { get; set; }

        public bool CatIsEmpty { get; set; }

        public bool CatSuppressChangedEvent { get; set; }

        public bool SelIsValid { get; set; }

        public bool SelIsEmpty { get; set; }

        public bool SelSuppressChangedEvent { get; set; }

        public bool ActIsValid { get; set; }

        public bool ActIsEmpty { get; set; }

        public bool ActSuppressChangedEvent { get; set; }

        public bool IncrementalNoIsEmpty { get; set; }

        public bool TagsSuppressChangedEvent { get; set; }

        public string IncrementalNoErrorString { get; set; }

        public bool DescIsValid { get; set; }

        public bool DescIsEmpty { get; set; }

        public bool DescSuppressChangedEvent { get; set; }


        public bool CalcIsValid { get; set; }

        public bool CalcIsEmpty { get; set; }

        public bool CalcSuppressChangedEvent { get; set; }

        public bool CalcSuppressUIOnChangedEvent { get; set; }

        public string CalcErrorString { get; set; }

        public bool UnitIsValid { get; set; }

        public bool UnitIsEmpty { get; set; }

        public bool UnitSuppressChangedEvent { get; set; }

        public bool AgeIsValid { get; set; }

        public bool AgeIsEmpty { get; set; }

        public bool AgeSuppressChangedEvent { get; set; }

        public string AgeErrorString { get; set; }

        public bool DeprecTypeIsValid { get; set; }

        public bool DeprecTypeIsEmpty { get; set; }

        public bool DeprecTypeSuppressChangedEvent { get; set; }

        public bool DeprecIsValid { get; set; }

        public bool DeprecIsEmpty { get; set; }

        public bool DeprecSuppressChangedEvent { get; set; }

        public string DeprecErrorString { get; set; }

        /// <summary>
        /// DeprecIsWarning and DeprecWarningString sit beside DeprecErrorString, so Deprec can
        /// carry warning text separately from error text.
        /// </summary>
        public bool DeprecIsWarning { get; set; }
        public string DeprecWarningString { get; set; }

        public bool RecovIsValid { get; set; }

        public bool RecovIsEmpty { get; set; }

        public bool RecovSuppressChangedEvent { get; set; }

        public bool QtyIsNaN { get; set; }

        public bool CovIsValid { get; set; }

        public bool CovIsEmpty { get; set; }

        public bool CovSuppressChangedEvent { get; set; }

        public bool ReplPWISuppressChangedEvent { get; set; }

    }
}
