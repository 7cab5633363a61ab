/*
 * Collects one labor category's hour totals and serves them to an Excel export by column name
 * through GetColVal. Direct and BSC hours are stored, supporting-event hours are derived as normal
 * hours minus direct hours, and the total adds all three. Setters are internal, so only code in
 * the same assembly fills the values. LaborSummary is a plain list of these components.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// This Class will hold the relevant datas per Labor Category. 
    /// It will contain CmpID, and Total Labour Hours per mode, including
    /// Directhours, Supporting event hours, and BSC hours
    /// </summary>
    public class LaborSummaryComponent : IExcelExportable
    {
        #region Property Calculations    
        /// <summary>
        /// Maps an export column name to a value. The four hour columns are rounded to two decimals
        /// at read time while the stored values keep full precision, and an unrecognised name
        /// yields an empty string rather than null or an exception.
        /// </summary>
        public object GetColVal(string columnName)
        {            
            switch (columnName)
            {
                case "TradeCode":
                    return CmpDisplayCode;                    
                case "Description":
                    return CmpDisplayDesc;
                case "DirectHours":
                    return SysMath.Round(DirectHours, 2);
                case "SEHours":
                    return SysMath.Round(SupportingEventHours, 2);
                case "BSCHours":
                    return SysMath.Round(BSCHours, 2);
                case "TotalHours":
                    return SysMath.Round(TotalHours, 2);
                default:
                    return "";
            }
        }
        #endregion

        #region Private Fields
        private int _cmpID;
        private string _dispCode;
        private string _dispDesc;
        private double _normalHours;
        private double _directHours;
        private double _bscHours;
        #endregion

        #region Public Properties
        public int CmpID
        {
            get { return _cmpID; }
            internal set { _cmpID = value; }
        }
        public string CmpDisplayCode
        {
            get { return _dispCode; }
            internal set { _dispCode = value; }
        }
        public string CmpDisplayDesc
        {
            get { return _dispDesc; }
            internal set { _dispDesc = value; }
        }
        /// <summary>
        /// Internal and never exported; its only use here is as the base that SupportingEventHours
        /// subtracts DirectHours from.
        /// </summary>
        internal double NormalHours
        {
            get { return _normalHours; }
            set { _normalHours = value; }
        }
        public double DirectHours
        {
            get { return _directHours; }
            internal set { _directHours = value; }
        }
        public double SupportingEventHours
        {
            // Pure arithmetic with no floor: normal 5 and direct 7 gives -2.
            get { return NormalHours - DirectHours; }
        }
        public double BSCHours
        {
            get { return _bscHours; }
            internal set { _bscHours = value; }
        }
        public double TotalHours
        {
            // Direct hours cancel out, so this equals NormalHours plus BSCHours: normal 10, direct
            // 6 and BSC 2 give 6 + 4 + 2 = 12.
            get { return DirectHours + SupportingEventHours + BSCHours; }
        }
        #endregion
    }

    public class LaborSummary : List<LaborSummaryComponent>
    {

    }
}
