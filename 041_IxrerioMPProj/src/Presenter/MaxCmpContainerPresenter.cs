/*
 * Manages a list of MaxCmpControlPresenter rows over the model's MaxComponentsModels, plus a
 * job-total calc box. It toggles between one job maximum and per-item maximums. The view receives
 * row changes through AddChildItem and RemoveChildItem by index. The presenter list and the model
 * list are kept at matching positions, so an index means the same row in the model, the presenter
 * list and the view. Initialized builds the rows, so the view's delegates must be assigned before
 * it runs.
 */
using System.Collections.Generic;
using Ixrerio.MP.Proj.Model;
using Core.MP.Presenter;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter
{
    public class MaxCmpContainerPresenter : Presenter<MaxCmpContainerModel>
    {
        /// <summary>
        /// Holds the rows in the same order as the model's item list. RemoveCmpPresenter relies on
        /// this order to turn a presenter into a model index.
        /// </summary>
        List<MaxCmpControlPresenter> _itemPresenterList;
        CalcBoxPresenter _calcBoxPresenterJobTotal;

        public MaxCmpContainerModel.ShowWarningMessageDelegate ShowWarningMessage;
        public delegate void AddChildItemDelegate(MaxCmpControlPresenter presenter);
        public AddChildItemDelegate AddChildItem;
        public delegate void RemoveChildItemDelegate(int index);
        public RemoveChildItemDelegate RemoveChildItem;

        public MaxCmpContainerPresenter([NotNull]MaxCmpContainerModel model)
            : base(model)
        {
            _itemPresenterList = new List<MaxCmpControlPresenter>();
            InitializeSubPresenter();
        }

        public List<MaxCmpControlPresenter> ItemPresenterList
        {
            get { return _itemPresenterList; }
        }

        public CalcBoxPresenter CalcBoxPresenterJobTotal
        {
            get { return _calcBoxPresenterJobTotal; }
            set { _calcBoxPresenterJobTotal = value; }
        }

        public bool IsAddLinkEnabled
        {
            get { return _model.IsAddLinkEnabled; }
        }

        /// <summary>
        /// JobMaxChecked and ItemMaxChecked are two views of one model flag. Setting either one
        /// routes through ChangeUseJobMax.
        /// </summary>
        public bool JobMaxChecked
        {
            get { return _model.JobMaxChecked; }
            set
            {
                ChangeUseJobMax(value);
            }
        }

        public bool ItemMaxChecked
        {
            get { return !_model.JobMaxChecked; }
            set
            {
                ChangeUseJobMax(!value);
            }
        }

        private void ChangeUseJobMax(bool useJobMax)
        {
            // Acts only on a real change. Setting JobMaxChecked true twice leaves the children and
            // notifications untouched the second time.
            if (_model.JobMaxChecked != useJobMax)
            {
                _model.JobMaxChecked = useJobMax;
                // Rows are editable only in per-item mode. Using the job maximum disables every
                // row.
                EnableChildren(!useJobMax);
                OnChange("ItemMaxChecked");
                OnChange("JobMaxChecked");
                // IsAddLinkEnabled is read from the model and may depend on the flag, so it is
                // refreshed with the two checkbox properties.
                OnChange("IsAddLinkEnabled");
            }
        }

        public string Title
        {
            get { return _model.Title; }
        }
        public string CodeLabel
        {
            get { return _model.CodeLabel; }
        }
        public string DescLabel
        {
            get { return _model.DescLabel; }            
        }
        public string CostLabel
        {
            get { return _model.CostLabel; }
        }
        public string IndividualMaxLabel
        {
            get { return _model.IndividualMaxLabel; }            
        }
        public string JobMaxLabel
        {
            get { return _model.JobMaxLabel; }
        }
        public string JobTotalLabel
        {
            get { return _model.JobTotalLabel; }
        }
        public string MaxLabel
        {
            get { return _model.MaxLabel; }
        }
        public string AddLabelText
        {
            get { return _model.AddLabelText; }
        }
        public bool Visible
        {
            get { return _model.Visible; }
        }

        private void EnableChildren(bool enable)
        {
            foreach (MaxCmpControlPresenter presenter in ItemPresenterList)
            {
               presenter.Enabled = enable;
            }
        }

        /// <summary>
        /// Rows must exist before the model's events are attached. ShowWarningMessage is combined
        /// with its current value, so it must already be assigned.
        /// </summary>
        public override void Initialized()
        {
            InitializeControls();
            _model.ShowWarningMessage += ShowWarningMessage;
            _model.PropertyChanged += OnChange;
        }

        private void OnRemoveLinkClicked(object sender, System.EventArgs e)
        {
            // Rows raise OnRemoveLinkClicked with themselves as sender. A sender of another type
            // becomes null and is not found in the list.
            MaxCmpControlPresenter presenter = sender as MaxCmpControlPresenter;
            RemoveCmpPresenter(presenter);
        }

        private void InitializeSubPresenter()
        {
            CalcBoxPresenterJobTotal = new CalcBoxPresenter(_model.CalcBoxModelJobTotal);
        }

        private void InitializeControls()
        {
            // Reads AddChildItem once and uses the same value for every row in the loop.
            AddChildItemDelegate addChild = AddChildItem;
            foreach (MaxCmpControlModel item in _model.MaxComponentsModels)
            {
                MaxCmpControlPresenter presenter = new MaxCmpControlPresenter(item)
                                                        {
                                                            Enabled = !_model.ReadOnly
                                                        };
                presenter.OnRemoveLinkClicked += OnRemoveLinkClicked;
                _itemPresenterList.Add(presenter);
                if (addChild != null)
                    addChild(presenter);
            }
            // Called after all rows exist so the model can decide the add link's state from the
            // full list.
            _model.SetAddEnabled();
        }

        private void RemoveCmpPresenter(MaxCmpControlPresenter presenter)
        {
            // The index is taken before removal. For example, removing the second of three rows
            // gives 1; the model and the view then drop position 1 too. A presenter not in the
            // list gives -1, and nothing else changes.
            int index = _itemPresenterList.IndexOf(presenter);
            _itemPresenterList.Remove(presenter);
            if (index >= 0)
            {
                _model.RemoveItem(index);
                if (RemoveChildItem != null)
                    RemoveChildItem(index);
            }
        }

        public void AddLinkClicked()
        {
            // The model creates the item and returns its index. The new row is enabled whatever
            // the current mode or ReadOnly.
            int index = _model.AddItem();
            MaxCmpControlPresenter presenter = new MaxCmpControlPresenter(_model.MaxComponentsModels[index])
            {
                Enabled = true
            };
            presenter.OnRemoveLinkClicked += OnRemoveLinkClicked;
            // Appended to the end of the list. Its position matches the model index when AddItem
            // adds at the end.
            _itemPresenterList.Add(presenter);
            if(AddChildItem != null)
                AddChildItem(presenter);

        }
    }
}
