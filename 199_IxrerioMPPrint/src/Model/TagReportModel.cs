/*
 * Holds the editable settings of a tag report and copies them to and from the estimate's TagReport
 * document. If that document does not exist yet, the constructor takes the client name and file
 * number from the estimate and a new XWDateTime(true). It then uses numbers 1 to 30, column and
 * row 1, and a 0.5 top margin. Otherwise it copies the saved values. Save writes everything back
 * and sets DocExists, so a model built later from the same estimate loads the saved values.
 */
using System;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.MP.ViewModel;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Print.Model
{
    public class TagReportModel : IModel
    {
        public ButtonListModel ButtonList { get; set; }
        public ButtonController CancelButton { get; set; }
        public string ClientName { get; set; }
        public XWDateTime Date { get; set; }
        public double EndNumber { get; set; }
        /// <summary>
        /// Kept so that Save writes to the same TagReport document the constructor read.
        /// </summary>
        private Busi.EstimateData.EstData EstData { get; set; }
        public string FileNumber { get; set; }
        public ButtonController OkButton { get; set; }
        public double StartColumn { get; set; }
        public double StartNumber { get; set; }
        public double StartRow { get; set; }
        public double TopMargin { get; set; }

        public TagReportModel(Busi.EstimateData.EstData estData)
        {
            if (!estData.TagReport.DocExists)
            {
                //Defaults
                ClientName = estData.Client.Name;
                FileNumber = estData.Adm.FileNumber;
                Date = new XWDateTime(true);
                StartNumber = 1;
                EndNumber = 30;
                StartColumn = 1;
                StartRow = 1;
                TopMargin = .5;
            }
            else
            {
                TagReportDoc doc = estData.TagReport;
                ClientName = doc.ClientName;
                FileNumber = doc.FileNumber;
                Date = doc.ReportDate;
                StartNumber = doc.StartNumber;
                EndNumber = doc.EndNumber;
                StartColumn = doc.StartColumn;
                StartRow = doc.StartRow;
                TopMargin = doc.TopMargin;
            }

            ButtonList = new ButtonListModel();
            EstData = estData;
        }

        public void Save()
        {
            TagReportDoc doc = EstData.TagReport;
            doc.ClientName = ClientName;
            doc.FileNumber = FileNumber;
            // The values are held as doubles for editing. Convert.ToInt32 rounds them to the
            // nearest integer and sends halves to the even one, so 2.5 becomes 2 and 3.5 becomes
            // 4.
            doc.StartNumber = Convert.ToInt32(StartNumber);
            doc.EndNumber = Convert.ToInt32(EndNumber);
            doc.StartColumn = Convert.ToInt32(StartColumn);
            doc.StartRow = Convert.ToInt32(StartRow);
            doc.TopMargin = Convert.ToDouble(TopMargin);
            doc.ReportDate = Date;
            doc.DocExists = true;
        }
    }
}
