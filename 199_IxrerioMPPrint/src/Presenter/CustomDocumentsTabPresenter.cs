/*
 * Abstract base for the tabs hosted in CustomDocumentsPresenter's menu bar. Each tab must
 * implement selection counting, button setup, file name lookup, event detaching and printing. The
 * base supplies a no-op Refresh, an overridable HiddenButtons list, and helpers that map a
 * PrintFormat to a verb string and recognise PDF files by extension.
 */
using System.Collections.Generic;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys.Windows.ButtonControllers;
using System.Windows.Controls;
using Jalterel.Core.Project.Report;
using Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Print.Model;
using System.IO;
using Core.Data;

namespace Ixrerio.MP.Print.Presenter
{
    public abstract class CustomDocumentsTabPresenter<M> :
        NavigationMenuBarItemPresenter<M>,
        ICustomDocumentsTabPresenter
        where M : Core.Sys.IModel
    {
        #region Public/Protected***************************************************************************************

        public abstract CustomDocumentsTab Tab { get; }

        #endregion /Public/Protected **********************************************************************************

        #region ICustomDocumentsTabPresenter Implements**********************************************************

        public abstract event System.Action<int> SelectedRowsChanged;

        public abstract int SelectedRowCount { get; }

        public abstract void SetUpButtonList(ButtonListModel buttonList);
        public abstract bool GetSelectedFileNames(out string[] fileName);

        public abstract void DetachEvents();
        public abstract void OnPrint(PrintFormat format);

        #endregion ICustomDocumentsTabPresenter Implements

        protected CustomDocumentsTabPresenter(M model) : base(model)
        {
        }

        /// <summary>
        /// This is null unless a tab sets it, and CustomDocumentsPresenter.HiddenPrintButtons
        /// passes it through as is.
        /// </summary>
        public virtual List<PrintFormPresenter.PrintButtons> HiddenButtons { get; set; }

        /// <summary>
        /// By default Refresh does nothing, and CustomDocumentsPresenter.RefreshAttachedDocs calls
        /// it only on attached documents tabs.
        /// </summary>
        public override void Refresh()
        {
            // nada
        }

        #region Protected Methods***************************************************************************
        private const string VERB_OPEN = "open";
        private const string VERB_PRINT = "print";

        protected string GetVerb(PrintFormat format)
        {
            // Preview maps to "open" and Print maps to "print". Any other format gives an empty
            // string, so callers must handle a verb with no text.
            switch (format)
            {
                case PrintFormat.Preview:
                    return VERB_OPEN;
                case PrintFormat.Print:
                    return VERB_PRINT;
                default:
                    return "";
            }
        }

        protected bool IsDocPdf(string filename)
        {
            // The comparison ignores case, so "a.pdf" and "A.PDF" both match, while "a.pdfx" and a
            // name with no extension do not.
            return string.Compare(Path.GetExtension(filename), ".PDF", true) == 0;
        }
        #endregion  Protected Methods****************************************************** 
    }
}
