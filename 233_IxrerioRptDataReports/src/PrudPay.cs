/*
 * Writes a fixed-width claim record for an estimate to a file named by its project code in a fixed
 * directory. Run computes the project totals, and GenerateData places each value at its column
 * through SetDataField, which appends to the instance's _data string. The whole string is then
 * written as UTF-8, replacing any earlier file of that name. When the directory is missing,
 * nothing is written and Run returns false.
 */
using System.IO;
using System.Text;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.Rpt.DataReports
{
    public class PrudPay
    {
        #region Constructor

        public PrudPay()
        {
            _data = "";
        }

        #endregion

        #region Public

        public bool Run(EstData estData)
        {
            if (System.IO.Directory.Exists(FilePath))
            {
                ProjAmounts projAmounts;
                // TransferError is passed as the ignore option for the amount calculation; only
                // the net claim total from the report totals is used afterwards.
                ProjAccumUtils.CalculateProjAmounts(
                    estData,
                    ProjAmountsIgnore.TransferError,
                    out projAmounts);

                ReportTotals rptTotals = projAmounts.ReportTots;

                string fileName = estData.Info.ProjCode;

                GenerateData(estData, rptTotals);

                string name = FilePath + fileName + FileExt;
                // An existing file of the same name is deleted first, so the new record replaces
                // it rather than adding to it.
                if (File.Exists(name))
                {
                    File.Delete(name);
                }
                FileStream fileStream = File.Create(name);
                if (fileStream != null)
                {
                    byte[] info = new UTF8Encoding(true).GetBytes(_data);
                    fileStream.Write(info, 0, info.Length);
                    fileStream.Flush();
                    fileStream.Close();

                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Private

        private void GenerateData(EstData estData, ReportTotals rptTotals)
        {
            string dateOfLoss = GetFormatedDate(estData.Adm.DateOfLoss);
            string companyNbr1 = estData.XNetInfo.Prudential.PrudentialCompanyCode;
            string companyNbr2 = estData.XNetInfo.Prudential.SecondaryCompanyCode;
            string claimNbr = estData.Adm.CoverageLossInfo.Claim;
            string policyNbr = estData.Adm.CoverageLossInfo.Policy;
            string insuredName = estData.Client.Name;

            string street = "";
            string city = "";
            string state = "";
            string postal = "";

            AddressDoc propertyAddress;
            if (estData.Client.Addresses.Get("Property", out propertyAddress))
            {
                street = propertyAddress.Street;
                city = propertyAddress.City;
                state = propertyAddress.State;
                postal = ZipCodeFormatting.Unformatted(propertyAddress.Postal);
            }

            double adjAmt = rptTotals.NetClaimTotal;
            // Amounts above 99999.99 are written as zero so the value fits seven digits. For
            // example, 1234.5 formats to 1234.50 and becomes 123450 once the point is removed.
            if (adjAmt > 99999.99)
            {
                adjAmt = 0;
            }
            string adjustedAmount = string.Format("{0:f2}", adjAmt).Replace(@".", @"");
            
            string officeCode = "TELDAFEN";

            // Fields are placed by 1-based start position and width. They must be set in ascending
            // position order, because each one is appended to the end of the record.
            SetDataField(companyNbr1, 1, 1);
            SetDataField(companyNbr2, 2, 2);
            SetDataField(officeCode, 4, 3);
            SetDataField(dateOfLoss, 363, 6);
            SetDataField(policyNbr, 464, 20);
            SetDataField(claimNbr, 537, 30);
            SetDataField(adjustedAmount, 567, 7);
            SetDataField(insuredName, 1400, 32);
            SetDataField(street, 1552, 32);
            SetDataField(city, 1622, 25);
            SetDataField(state, 1652, 2);
            SetDataField(postal, 1654, 9);
        }

        private string GetFormatedDate(XWDateTime date)
        {
            // Builds a six-digit month-day-year string. Month and day are zero-padded, and the
            // year is padded to four digits before its last two are kept, so year 7 yields 07.
            string dt = date.Month > 9 ? date.Month.ToString() : string.Format("0{0}", date.Month);
            dt += date.Day > 9 ? date.Day.ToString() : string.Format("0{0}", date.Day);

            string year = date.Year.ToString().PadLeft(4,'0');
            dt += year.Substring(year.Length - 2);

            return dt;
        }

        private void SetDataField(string data, int pos, int length)
        {
            // Pads the record with spaces up to pos - 1 so the field starts at column pos. For
            // example, after fields at positions 1 and 2 of width 1, setting position 4 adds one
            // space.
            if ((pos - 1) > _data.Length)
            {
                _data = _data.PadRight(pos - 1, ' ');
            }
            
            // Values shorter than length - 1 are space-padded to the full width, and values longer
            // than length are cut to it; e.g. a 40-character name at width 32 keeps its first 32
            // characters.
            if (data.Length < (length - 1))
            {
                data = data.PadRight(length, ' ');
            }
            else if (data.Length > length)
            {
                data = data.Substring(0, length);
            }

            _data = _data + data;
        }

        #endregion

        #region Member Variables

        private const string FilePath = @"c:\Diablo\Tmp\Prop\";
        private const string FileExt = ".adm";
        private string _data = "";

        #endregion
    }
}
