/*
 * Builds the printed block for one past payment: a single line of payment facts (type, date paid,
 * amount, check number) placed above the worksheet table that PTPrintWorksheetReport produces. The
 * short GetSection overload forwards to the long one with long descriptions off and with table
 * lines and line numbers shown. The long overload builds the worksheet first, then the info line,
 * and stacks them in a wrapper section with 0.1 gaps. The wrapper takes its width from the
 * worksheet and its height from both children.
 */
using System.Globalization;
using System.Drawing;

using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Core.Sys;
using Core.Data;
using Core.Rpt.Data;
using Ixrerio.Busi.PaymentTracker;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
    /// <summary>
    /// Report for the printing of PT previous payments.
    /// </summary>
    internal class PTPrintHistDeferredPayments
    {
        /// <summary>
        /// Returns the section for a history payment on the paid tab
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal static Section GetSection(PTReportPaymentData doc, Section baseSection,
                                            bool isBraveBex,
                                            bool receiptARCIncludesAllACV,
											bool ptBenefitsWithinCoverage)
        {
            // The three added flags are longDesc false, hideLines false and hideLineNumbers false,
            // so lines and line numbers are printed.
            return GetSection(doc, baseSection, false, isBraveBex, receiptARCIncludesAllACV,false, false, ptBenefitsWithinCoverage);
        }

        internal static Section GetSection(PTReportPaymentData doc, Section baseSection, bool longDesc,
                                            bool isBraveBex,
                                            bool receiptARCIncludesAllACV,
                                            bool hideLines,
                                            bool hideLineNumbers,
											bool ptBenefitsWithinCoverage)
        {
            PTPrintWorksheetReport r = new PTPrintWorksheetReport(doc.Worksheet, baseSection,
                                                                    isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage);
            if (longDesc)
            {
                // The description column is tripled, and RecalulateWidths is called before
                // GetSection builds the table, so the table uses the wider description.
                r.DescWidth *= 3;
                r.RecalulateWidths();
            }

            r.ShowLines = !hideLines;
            r.ShowLineNumbers = !hideLineNumbers;

            // The worksheet is built before the wrapper because its width becomes the wrapper's
            // width.
            Section worksheetSec = r.GetSection();
            Section paymentInfo = PTPrintHistDeferredPayments.GetPaymentInfo(doc, baseSection);

            Section sec = new Section();
            sec.Name = "LOGICAL_SEC_PMT_INFO_WORKSHEET";
            sec.SizeToContents = true;
            sec.Width = worksheetSec.Width;

            paymentInfo.Top = 0.1f;
            sec.Add(paymentInfo);
            
            // The worksheet sits 0.1 below the info line. With the info height of 0.1369 that puts
            // it at 0.1 + 0.1369 + 0.1 = 0.3369.
            worksheetSec.Top = paymentInfo.Top + paymentInfo.Height + 0.1f;
            sec.Add(worksheetSec);
            
            // Height is taken only after both children are placed, so it covers the gaps and the
            // worksheet.
            sec.Height = Section.TotalHeight(sec.Children);

            return sec;
        }

        internal static Section GetPaymentInfo(PTReportPaymentData doc, Section baseSection)
        {
            // Label offsets scale with the base width while widths stay fixed. For example, a
            // width of 7.5 gives sizer 0.75, the date label at 3.1434 × 0.75 ≈ 2.358 and the
            // amount label at 5.3698 × 0.75 ≈ 4.027.
            float sizer = baseSection.Width / 10;

            Section sec = new Section();
            sec.Name = "PAYMENT_INFO";
            sec.Top = 0f;
            sec.Width = baseSection.Width;
            sec.Height = 0.1369f;

            // One bold 8pt TextToken serves as a template. Each label is added with col.Copy(),
            // and col is then re-set for the next label.
            TextToken col = new TextToken();
            col.Font = FontCache.GetFont("Times New Roman", 8, System.Drawing.FontStyle.Bold);

            col.Left = 0;
            col.Top = 0;
            col.Height = 0.1369f;
            col.Width = 2.9147f;
            col.CurrentValue = Ixrerio.Data.Res.RS.PTD_PAY_TYPE(doc.PaymentType);
            sec.Add(col.Copy());

            col.CurrentValue = Ixrerio.Data.Res.RS.PTD_DATE_PAID;
            col.Left = 3.1434f * sizer;
            col.Width = 0.6f;
            sec.Add(col.Copy());

            DateToken dateDoc = new DateToken();
            dateDoc.Top = col.Top;
            // The date value starts where the date label ends: label left plus 0.6.
            dateDoc.Left = col.Left + col.Width;
            dateDoc.Width = 1;
            dateDoc.Font = col.Font;
            dateDoc.Height = col.Height;
            // DatePaid goes in as text and is then formatted for print as month/day/year with
            // slashes, using the current culture.
            dateDoc.CurrentValue = doc.DatePaid.ToString();
            dateDoc.SetPrintDateFormat(Cultures.Current, Core.Rpt.Data.DateFormat.MM_DD_YYYY_SLASH_SEPERATED);
            sec.Add(dateDoc);

            col.CurrentValue = Ixrerio.Data.Res.RS.PTD_PAY_AMT;
            col.Left = 5.3698f * sizer;
            col.Width = 0.9514f;
            sec.Add(col.Copy());

            NumericToken numDoc = new NumericToken();
            numDoc.Top = col.Top;
            numDoc.Left = col.Left + col.Width;
            numDoc.Width = 1.3f;
            numDoc.Font = col.Font;
            numDoc.Height = col.Height;
            // The amount is passed as an invariant-culture string, so its decimal point does not
            // depend on the machine's locale. It prints with two decimals, a currency symbol and
            // thousands commas.
            numDoc.CurrentValue = doc.PaymentAmount.ToString(CultureInfo.InvariantCulture);
            numDoc.DecimalPlaces = 2;
            numDoc.CurrencySymbol = true;
            numDoc.UseCommas = true;
            sec.Add(numDoc.Copy());

            col.CurrentValue = Ixrerio.Data.Res.RS.PTD_CHK_NUM(doc.CheckNumber);
            col.Width = 1.8761f;
            // The check number is pinned to the right edge: left = base width − 1.8761. Right
            // alignment is set only after the earlier labels were copied, so only this label is
            // right-aligned.
            col.Left = baseSection.Width-col.Width;
            col.Alignment = Core.Rpt.Data.TextAlign.Right;
            sec.Add(col.Copy());

            return sec;
        }
    }
}
