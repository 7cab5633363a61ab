/*
 * Builds the printed history entry for one deferred payment. The entry stacks three parts in one
 * logical section: a payment-information row, the payment's worksheet laid out by
 * PTPrintWorksheetReport, and a comments section built from the payment note. The short GetSection
 * overload forwards with long descriptions, hidden lines and hidden line numbers all turned off.
 * GetPaymentInfo builds the top row from the payment data and the base section's width.
 */
using Jalterel.Core.Project.Report;

namespace Jalterel.Core.Report.PaymentTracker
    {
    internal class PTPrintHistDeferredPayments
        {

        internal static Jalterel.Core.Report.Section GetSection(Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo, PTReportPaymentData doc, Jalterel.Core.Report.Section baseSection, bool isBraveBex, bool receiptARCIncludesAllACV, bool ptBenefitsWithinCoverage)
            {
            return GetSection(currentCultureInfo, doc, baseSection, false, isBraveBex, receiptARCIncludesAllACV, false, false, ptBenefitsWithinCoverage);
            }

        /// <summary>
        /// The worksheet is configured first, then the parts are stacked vertically and the outer
        /// height is recomputed from its children.
        /// </summary>
        internal static Jalterel.Core.Report.Section GetSection(Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo, PTReportPaymentData doc, Jalterel.Core.Report.Section baseSection, bool longDesc, bool isBraveBex, bool receiptARCIncludesAllACV, bool hideLines, bool hideLineNumbers, bool ptBenefitsWithinCoverage)
            {
            PTPrintWorksheetReport wkst = new PTPrintWorksheetReport(doc.Worksheet, baseSection, isBraveBex, receiptARCIncludesAllACV, ptBenefitsWithinCoverage);
            if (longDesc)
                {
                // Triples the current description width. RecalulateWidths is required because the
                // column row was already built in the constructor.
                wkst.DescWidth *= 3;
                wkst.RecalulateWidths();
                }
            wkst.ShowLines = !hideLines;
            wkst.ShowLineNumbers = !hideLineNumbers;
            Jalterel.Core.Report.Section wkstSection = wkst.GetSection(null);
            Jalterel.Core.Report.Section paymentInfo = GetPaymentInfo(currentCultureInfo, doc, baseSection);
            Jalterel.Core.Report.Section newSec = new Jalterel.Core.Report.Section(baseSection.OrientationData);
            newSec.Name = "LOGICAL_SEC_PMT_INFO_WORKSHEET";
            newSec.SizeToContents = true;
            newSec.Width = wkstSection.Width;
            // The info row sits .1 below the top, and the worksheet starts .1 below the info row's
            // bottom.
            paymentInfo.Top = .1f;
            newSec.Add(paymentInfo);
            wkstSection.Top = paymentInfo.Top + paymentInfo.Height + .1f;
            newSec.Add(wkstSection);
            newSec.Add(PTReport.GetCommentsSection(doc.Note, 0, newSec.Height + newSec.Top, newSec.Width, newSec.OrientationData));
            // The outer height is taken from all three stacked children.
            newSec.Height = Jalterel.Core.Report.Section.TotalHeight(newSec.Children);
            return newSec;
            }

        /// <summary>
        /// Lays out a single bold row .137 tall. The date and amount labels are placed at fractions
        /// of the section width, using x as one tenth of it. For example, with a width of 7.5, x is
        /// .75: the date label starts at 2.358 with its value at 2.958, and the amount label starts
        /// at 4.027 with its value at 4.979.
        /// </summary>
        internal static Jalterel.Core.Report.Section GetPaymentInfo(Jalterel.Core.Pricelist.Busi.ICurrentCultureInfo currentCultureInfo, PTReportPaymentData doc, Jalterel.Core.Report.Section baseSection)
            {
            float x = baseSection.Width / 10.0f;
            Jalterel.Core.Report.Section sec = new Jalterel.Core.Report.Section(baseSection.OrientationData);
            sec.Name = "PAYMENT_INFO";
            sec.Top = 0;
            sec.Width = baseSection.Width;
            sec.Height = 0.0659f + 0.0710f;

            Jalterel.Core.Report.TextToken tb = new Jalterel.Core.Report.TextToken(baseSection.OrientationData);

            tb.Font = Jalterel.Core.Report.FontCache.GetFont("Times New Roman", 8, System.Drawing.FontStyle.Bold);
            tb.Left = 0;
            tb.Top = 0;
            tb.Height = 0.0659f + 0.0710f;
            tb.Width = 2.9147f;
            tb.CurrentValue = Jalterel.Core.ResourceStrings.Data.RS.PTD_PAY_TYPE(doc.PaymentType);
            sec.Add(tb.Copy());

            tb.CurrentValue = Jalterel.Core.ResourceStrings.Data.RS.PTD_DATE_PAID;
            tb.Left = 3.1434f * x;
            tb.Width = .6f;
            sec.Add(tb.Copy());

            Jalterel.Core.Report.DateToken dtDatePaid = new Jalterel.Core.Report.DateToken(baseSection.OrientationData);
            dtDatePaid.Top = tb.Top;
            dtDatePaid.Left = tb.Left + tb.Width;
            dtDatePaid.Width = 1;
            dtDatePaid.Font = tb.Font;
            dtDatePaid.Height = tb.Height;
            // The date string uses the current culture, and printing is then set to the short date
            // format of the caller's culture.
            dtDatePaid.CurrentValue = doc.DatePaid.ToString();
            dtDatePaid.SetPrintDateFormat(currentCultureInfo.CurrentCulture.Name, Jalterel.Core.Project.Report.DateFormat.ShortDateFormat);
            sec.Add(dtDatePaid);


            tb.CurrentValue = Jalterel.Core.ResourceStrings.Data.RS.PTD_PAY_AMT;
            tb.Left = 5.3698f * x;
            tb.Width = .9514f;
            sec.Add(tb.Copy());

            Jalterel.Core.Report.NumericToken n = new Jalterel.Core.Report.NumericToken(baseSection.OrientationData);
            n.Top = tb.Top;
            n.Left = tb.Left + tb.Width;
            n.Width = 1.3f;
            n.Font = tb.Font;
            n.Height = tb.Height;
            // Formatted with the invariant culture so the numeric text does not depend on the
            // thread's culture.
            n.CurrentValue = doc.PaymentAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
            n.DecimalPlaces = 2;
            n.CurrencySymbol = true;
            n.UseCommas = true;
            sec.Add(n.Copy());

            tb.CurrentValue = Jalterel.Core.ResourceStrings.Data.RS.PTD_CHK_NUM(doc.CheckNumber);
            tb.Width = 1.8761f;
            // The check number is placed flush against the right edge. For example, with a width
            // of 7.5 it starts at 5.6239.
            tb.Left = baseSection.Width - tb.Width;
            //I think right align looks better here
            tb.Alignment = Jalterel.Core.Project.Report.TextAlign.Right;
            sec.Add(tb.Copy());

            return sec;
            }
        }
    }
