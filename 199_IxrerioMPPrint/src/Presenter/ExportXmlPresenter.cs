using System;
using System.Collections.Generic;
using System.Linq;

using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.DataReports;
using Ixrerio.Data.Res;
using Ixrerio.Busi.ProjAccum;

namespace Ixrerio.MP.Print.Presenter
{
    /// <summary>
    /// Export dialog that writes the estimate's job-cost amounts to an XML file, for all categories
    /// or only for marked ones.
    /// </summary>
    public class ExportXmlPresenter : PresenterDialog<ExportXmlModel>
    {
        /// <summary>
        /// Category Smart List button click command binding.
        /// </summary>
        public RelayCommandBase CatSLClick { get; private set; }

        /// <summary>
        /// Close button click command binding.
        /// </summary>
        public RelayCommandBase CloseClick { get; private set; }

        /// <summary>
        /// Export button click command binding.
        /// </summary>
        public RelayCommandBase ExportClick { get; private set; }

        /// <summary>
        /// All name checkbox value.
        /// </summary>
        public bool CatsAllChecked
        {
            get { return _model.CatsAllChecked; }
            set
            {
                _model.CatsAllChecked = value;
                OnChange(() => CatsAllChecked);
                // Switching between all and selected categories enables or disables the text box
                // and rebuilds its text.
                SetSmartListEnabled();
            }
        }

        /// <summary>
        /// Selected name checkbox value.
        /// </summary>
        public bool CatsSelChecked
        {
            // This is always the inverse of CatsAllChecked, so the two options stay exclusive
            // through one stored flag.
            get { return !CatsAllChecked; }
            set
            {
                CatsAllChecked = !value;
                OnChange(() => CatsSelChecked);
            }
        }

        /// <summary>
        /// Category smart list text box enabled flag.
        /// </summary>
        public bool CatsTextEnabled
        {
            get { return _model.CatsTextEnabled; }
            set
            {
                _model.CatsTextEnabled = value;
                OnChange(() => CatsTextEnabled);
            }
        }

        /// <summary>
        /// Category smart list text.
        /// </summary>
        public string CatsText
        {
            get { return _model.CatsText; }
            set
            {
                _model.CatsText = value;
                OnChange(() => CatsText);
            }
        }

        /// <summary>
        /// Printing flag.
        /// </summary>
        public bool Printing
        {
            get { return _model.Printing; }
            set
            {
                // A change notice is raised only when the value really changes.
                if (_model.Printing != value)
                {
                    _model.Printing = value;
                    OnChange(() => Printing);
                }
            }
        }

        /// <summary>
        /// Message when running XML process.
        /// </summary>
        public string GeneratingXml
        {
            get { return _model.GeneratingXml; }
            set
            {
                _model.GeneratingXml = value;
                OnChange(() => GeneratingXml);
            }
        }

        /// <summary>
        /// Action to open the category smart list.
        /// </summary>
        public Action<CatSLPresenter> OpenCatSL;

        /// <summary>
        /// List of categories.
        /// </summary>
        private List<string[]> Cats { get; set; }
        /// <summary>
        /// Marked categories.
        /// </summary>
        private List<string> MarkedCats { get; set; }

        #region Construction

        /// <summary>
        /// Construct the presenter from via model parameter.
        /// </summary>
        /// <param name="model">Model.</param>
        public ExportXmlPresenter(ExportXmlModel model) : base(model) { }

        #endregion
        #region Methods

        /// <summary>
        /// Executed when initializion has occurred that sets the command bindings and loads the categories.
        /// </summary>
        public override void Initialized()
        {
            CatSLClick = new RelayCommand(CatsSmartListClick);
            CloseClick = new RelayCommand(OnCloseClick);
            ExportClick = new RelayCommand(OnExportClick);

            // Commands are bound before the categories load so the buttons are ready once the
            // window shows.
            LoadCategories();
        }

        /// <summary>
        /// Sets the text box enable flag and the text box text.
        /// </summary>
        private void SetSmartListEnabled()
        {
            CatsTextEnabled = !CatsAllChecked;
            SetText();
        }

        /// <summary>
        /// Load categories.
        /// </summary>
        private void LoadCategories()
        {
            Cats = new List<string[]>();
            MarkedCats = new List<string>();

            var estData = _model.EstData;

            // Tracks whether the estimate already has a DMO category, so a second one is not
            // added.
            bool isDMO = false;

            CategoryDoc catRow;
            CategoriesDoc cats = estData.Categories;
            if (cats.GetFirst(out catRow))
            {
                do
                {
                    Cats.Add(new[] { catRow.Code, catRow.Desc });
                    if(!isDMO && catRow.Code == "DMO")
                        isDMO = true;
                } while (cats.GetNext(ref catRow));
            }

            // No DMO row is added when one already exists or when the settings gather removal with
            // its category.
            if (isDMO || estData.Setting.AccumulateRemovalWithCategory)
                return;

            SumItemDoc sumRow = default(SumItemDoc);
            SumItemsDoc sitems = estData.EmbeddedPL.SumItems;
            if (!sitems.GetFirst(out sumRow))
                return;

            bool foundDMO = false;
            do
            {
                // A sum item with an action of "-" or "&" is enough to add a DMO category, so the
                // search stops at the first one.
                if(sumRow.Act == "-" || sumRow.Act == "&")
                {
                    foundDMO = true;
                    break;
                }
            } while (sitems.GetNext(ref sumRow));

            if (!foundDMO)
                return;

            // This row goes into the estimate's categories and into Cats, so the list for this
            // dialog shows it as well.
            var dmoRow = new CategoryDoc();
            dmoRow.Code = "DMO";
            dmoRow.Desc = RS.PRINT_UI_CD_GEN_DMO;
            cats.Add(dmoRow);
            Cats.Add(new[] { dmoRow.Code, dmoRow.Desc });
            
        }

        /// <summary>
        /// Set the category text based on selected values.
        /// </summary>
        private void SetText()
        {
            if (CatsAllChecked)
                CatsText = "";
            else
            {
                // With none marked the text is empty, with one it shows that category's display
                // code, and with more it shows a shared multiple label.
                switch (MarkedCats.Count)
                {
                    case 0:
                        CatsText = "";
                        break;
                    case 1:
                        CatsText = _model.EstData.Translator.CatCodeToDisplay(MarkedCats[0]);
                        break;
                    default:
                        CatsText = RS.PRINT_UI_CD_MULT;
                        break;
                }
            }
        }

        /// <summary>
        /// Set the marked categories from the selected rows.
        /// </summary>
        /// <param name="rows"></param>
        private void SetCategories([NotNull]List<Core.Data.SmartListRow> rows)
        {
            MarkedCats.Clear();
            // Rows of other types are skipped, and the old marks are cleared first so the new list
            // replaces them.
            foreach (CatSLModelRow row in rows.OfType<CatSLModelRow>())
                MarkedCats.Add(row.Code);

            SetText();
        }

        /// <summary>
        /// Event call from the wireframe window when the SL window is closed.
        /// </summary>
        /// <param name="slModel">Smart list model.</param>
        private void OnCatSLClosed([CanBeNull]CatSLModel slModel)
        {
            if (slModel == null)
                return;

            // On cancel the marks stay as they were and only the text is refreshed.
            if (slModel.DialogAccepted)
                SetCategories(slModel.GetSelectedRows());
            else
                SetText();
        }

        /// <summary>
        /// Event call from the windows wirefrawe window when the SaveAs is closed.
        /// </summary>
        /// <param name="args">Argumente from the SaveAs dialog.</param>
        private void OnSaveAsClosed([NotNull]SaveAsArgs args)
        {

            using (WaitIndicator wi = new WaitIndicator())
            {
                var abProj = new ProjAB(_model.EstData, ProjAmountsIgnore.IgnoreNone);
                // Empty groups are left out of the totals, and the prefixes follow the estimate's
                // own settings.
                abProj.ProjAmounts.Settings.SuppressEmptyGrps = true;
                abProj.SetPrefixSettingsBasedOnEstimate();

                abProj.ProjAmounts.Settings.AllCategories = CatsAllChecked;
                // With all categories chosen an empty marked list is passed, so no earlier
                // selection carries over.
                if (CatsSelChecked)
                {
                    var keyList = new KeyList();
                    foreach (var cat in MarkedCats)
                        keyList.Add(cat);

                    abProj.ProjAmounts.Settings.MarkedCats = keyList;
                }
                else
                    abProj.ProjAmounts.Settings.MarkedCats = new KeyList();

                // Amounts must be gathered after the category settings are set, or the export
                // would not apply the filter.
                abProj.AccumulateProjAmounts();

                JobCostXML.Run(args.FileName, abProj, _model.EstData, false, _model.State.SystemSettings);
            }
            
        }

        /// <summary>
        /// Execute the category smart list click command.
        /// </summary>
        public void CatsSmartListClick()
        {
            // The list gets the current marks so earlier picks show as selected when it opens.
            var slModel = new CatSLModel(Cats, MarkedCats, _model.State);
            var slPresenter = new CatSLPresenter(slModel);
            slPresenter.WindowClosedEvent += OnCatSLClosed;
            // The handler is copied to a local first so it cannot become null between the check
            // and the call.
            var callback = OpenCatSL;
            if (callback != null)
                callback(slPresenter);
        }

        /// <summary>
        /// Execute the close click command.
        /// </summary>
        private void OnCloseClick()
        {
            CloseWindow();
        }

        /// <summary>
        /// Execute the export click command.
        /// </summary>
        private void OnExportClick()
        {
			// The dialog asks before overwriting and returns only a file name, since the export
			// writes the file itself.
			var saveAsArgs = new SaveAsArgs() { CheckPathExists = true, DefaultExt = "xml", OverwritePrompt = true, ReturnStream = false, Filter = RS.EWD2_XML_FILTER };
			ShowSaveAsDialog(saveAsArgs, OnSaveAsClosed);
        }
        
        #endregion
    }
}
