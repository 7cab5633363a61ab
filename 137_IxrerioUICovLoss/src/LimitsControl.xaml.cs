/*
 * Shows one LimitItem control per coverage of an estimate in the _covPanel stack and keeps that
 * panel, LimitsControlPresenter and the estimate data in step. Initialize binds the presenter and
 * fills the panel through LoadData, and every item is built by CreateOneCoverageOptionItem. Add,
 * update and remove change the presenter first and then the panel. They then call StatusUpdate to
 * recompute which fields are enabled and whether adding is allowed, and ask UIExchange, when
 * present, to refresh the coverage list. The covCnt counter is shared by all item creation and
 * drives both item names and the hide-add flag.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.UI.CovLoss
{
    /// <summary>
    /// Interaction logic for LimitsControl.xaml
    /// </summary>
    public partial class LimitsControl : ControlBase
    {
        public LimitsControlPresenter Presenter { get; private set; }
        private const string CTRL = "ctrl";
        /// <summary>
        /// Counts every LimitItem ever created here and is never decreased, so names built from it
        /// ("ctrl1", "ctrl2", ...) stay unique even after items are removed.
        /// </summary>
        private int covCnt;

        public LimitsControl()
        {
            InitializeComponent();

        }
        public void Initialize(LimitsControlPresenter presenter)
        {
            Presenter = presenter;
            this.DataContext = Presenter;
            // The presenter must load first, because LoadData below reads Presenter.CoverageList.
            Presenter.LoadData();
            LoadData();
            Presenter.WarningMessage += WarningMessage;

            // Detaches the warning handler when the window closes, so the presenter holds no
            // reference to this control afterwards.
            Presenter.WindowClosedEvent += m =>
             {
                 Presenter.WarningMessage -= WarningMessage;
             };
        }
        private void WarningMessage(string msg)
        {
            MessageBoxNew.Warning(this, msg);
        }
        public void UpdateLimitItem(LimitItemPresenter itemPresenter)
        {
            Presenter.UpdateLimitItem(itemPresenter);
            StatusUpdate();

            //update the title
            if ( Presenter.EstimateData.UIExchange != null ) {
                Presenter.EstimateData.UIExchange.CoverageListChanged();
            }
        }
        public void RemoveLimitItem(LimitItemPresenter itemPresenter, string name)
        {

            Presenter.SaveData();

            var estData = Presenter.EstimateData;
            // Stays -1 when the coverage is not in use, and that value is what reaches
            // CollapseCoverage in the final else branch.
            int intoCovID = -1;
			
            //Check if any items use this coverage and display the UI
            if ( estData.CoverageInUseByItems(itemPresenter.CoverageID,false,true,true,false) || estData.CoverageInUseByPermitsOrFees(itemPresenter.CoverageID))
            {
				UpdateCoverageFormView formView=null;
				if (estData.NumberOfCoverages > 1) // There exists at least two coverages
				{
					formView = new UpdateCoverageFormView();
					var presenter = new UpdateCoverageFormPresenter(estData,itemPresenter.CoverageID);
					formView.ShowDialog(presenter);
					presenter.EventCloseView = (dialogResult) =>
					{
						if (dialogResult)
						{
							intoCovID = presenter.NewCoverage;
							InternalRemoveLimitItem(itemPresenter, intoCovID, name);
						}
					};
				}
				else // Only one coverage exists, so its items are moved into the first coverage.
				{
                    	intoCovID = Presenter.EstimateData.Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);
						InternalRemoveLimitItem(itemPresenter, intoCovID, name);
                   
				}
            }
            else
            {
                InternalRemoveLimitItem(itemPresenter, intoCovID, name);
            }
        }

        /// <summary>
        /// Works only if the presenter accepts removing the feature. In that case the coverage is
        /// collapsed into intoCovID and the matching LimitItem is found by its control Name. The
        /// title refresh and the Changed flag still run when the presenter refuses.
        /// </summary>
        private void InternalRemoveLimitItem(LimitItemPresenter itemPresenter, int intoCovID, string name)
        {
            if ( Presenter.RemoveLimitItem(itemPresenter.Feature) ) {
                Presenter.EstimateData.CollapseCoverage(
                   itemPresenter.CoverageID,
                   intoCovID);

                // Captured before any removal, so a panel holding one item is recognised as its
                // last item.
                int covCountLocal = this._covPanel.Children.Count;

                //Remove from the Panel.
                foreach (LimitItem item in _covPanel.Children)
                {
                    if (item.Name == name)
                    {
                        itemPresenter.Feature = string.Empty;

                        //If there was only 1 child, then clear it instead of removing
                        // this way we leave the remove button displayed.
                        if (covCountLocal == 1)
                        {
                            item.ClearItemContent();
                        }
                        else
                        {
                            _covPanel.Children.Remove(item);
                        }
                        // Leaves the loop at once, because Remove has just changed the collection
                        // being enumerated.
                        break;
                    }
                }
                StatusUpdate();
            }

            //update the title
            if ( Presenter.EstimateData.UIExchange != null ) {
                Presenter.EstimateData.UIExchange.CoverageListChanged();
            }
            
            //mark the estimate changed
            Presenter.EstimateData.Changed = true;
        }
        public void AddLimitItem()
        {
            LimitItem cont;
            LimitItemPresenter presenter;
            // Read before the new item is created, and compared with covCnt to decide the hide-add
            // flag, as in LoadData.
            int covCountLocal = Presenter.CoverageList.Count;
            cont = CreateOneCoverageOptionItem(null, covCnt != covCountLocal, covCountLocal == 1, out presenter);
            _covPanel.Children.Add(cont);

            StatusUpdate();

            if ( cont != null ) {
                presenter.FocusOnLoad = true;
            }

            //update the title
            if ( Presenter.EstimateData.UIExchange != null ) {
                Presenter.EstimateData.UIExchange.CoverageListChanged();
            }
        }
        /// <summary>
        /// This method loops thru all Limit Items and confirms that the coverage name that the user is about to
        /// create or rename to is not currently created by say, another Limit Item. Limit Item has a textbox for the coverage name
        /// that is editable and the user can give whatever name they want.
        /// </summary>
        public bool ValidateCovName(string covName, string itemName)
        {
            bool ok = true;
            foreach (LimitItem item in _covPanel.Children)
            {
                if (item.Name != itemName)
                {
                    //Allow user to name the Limit the same as itself right before the coverage is created.
                    if (item._textBoxCovName.Text == covName)
                    {
                        ok = false;
                        break;
                    }
                }
            }
            return ok;
        }

        public bool DuplicateFound()
        {
            // Passes the presenter's answer through unchanged.
            return Presenter.DuplicateFound() ? true : false;
        }
        private void LoadData()
        {
            this.DataContext = Presenter;
            _covPanel.Children.Clear();
            LimitItemPresenter presenter;
            int covCountLocal = Presenter.CoverageList.Count;

            // With no coverages, one item is still created, with a null CoverageDoc, so the
            // presenter adds a new one. The panel is therefore never empty when Children[0] is
            // read below.
            if (covCountLocal == 0)
            {
                // On a first load, covCnt is 0. With 0 coverages, hideAdd is 0 != 0, which is
                // false. With 2 coverages, the flag is read before each item increments covCnt,
                // giving 0 != 2 and then 1 != 2, so both items get true.
                _covPanel.Children.Add(CreateOneCoverageOptionItem(null, covCnt != covCountLocal, covCountLocal == 1, out presenter));
            }
            else
            {
                foreach (CoverageDoc item in Presenter.CoverageList)
                {
                    _covPanel.Children.Add(CreateOneCoverageOptionItem(item, covCnt != covCountLocal, covCountLocal == 1, out presenter));
                }
            }

            //set focus on first text box.
            ((LimitItem)(_covPanel.Children[0])).FocusCoverage();
        }

        /// <summary>
        /// Every LimitItem first gets its fields enabled when the panel holds more than one child.
        /// The first LimitItem is then set again from the number of items whose coverage name is
        /// non-empty. For example, with 3 items and 2 named, all fields are enabled (3 &gt; 1 and 2
        /// &gt; 1). Add stays disabled because 2 != 3.
        /// </summary>
        private void StatusUpdate()
        {
            // Counts every child, including any that are not LimitItem, and this total is what
            // IsAddEnabled is compared against.
            int kidCnt = _covPanel.Children.Count;
            int culumativeCount = 0;
            LimitItem item = null;
            for (int i = 0; i < kidCnt; i++)
            {
                var child = _covPanel.Children[i] as LimitItem;
                if (child != null)
                {
                    child.FieldsEnableDisable(kidCnt > 1);
                    if (!string.IsNullOrEmpty(child._textBoxCovName.Text))
                    {
                        culumativeCount++;
                    }
                    if (item == null)
                    {
                        item = child;
                    }
                }
            }
            //the first item
            if (item != null)
            {
                item.FieldsEnableDisable(culumativeCount > 1);
            }

            Presenter.IsAddEnabled = (culumativeCount == kidCnt);
        }//method
        private LimitItem CreateOneCoverageOptionItem(CoverageDoc cd, bool hideAdd, bool hideRemove, out LimitItemPresenter itemPresenter)
        {
            // The new item is named before it is initialised, and this Name is the key that
            // RemoveLimitItem and ValidateCovName match on.
            LimitItem LimitsControl = new LimitItem();
            covCnt++;
            LimitsControl.Name = CTRL + covCnt;
            if (cd == null)
            {
                // A null doc means a blank row, so the presenter supplies a new CoverageDoc and
                // its ID ties the item presenter to it.
                cd = Presenter.AddCovDoc();
            }
            itemPresenter = new LimitItemPresenter(Presenter.EstimateData, cd.ID);
            itemPresenter.CoverageID = cd.ID;
            //tell LimitItem about me
            LimitsControl.Initialize(this, cd, hideAdd, hideRemove, itemPresenter);

            return LimitsControl;
        }
        private void _lblAdd_LinkClicked(object sender, RoutedEventArgs e)
        {
            AddLimitItem();
        }
    }
}
