/*
 * Dialog presenter that lists the estimate items using one supporting event. It wraps the model in
 * a smart-list presenter, builds a title from the event code plus a group-filter note, and shows
 * the rate with three decimals. When the view loads with an empty list, it asks the view to show a
 * message and closes the dialog once that message is dismissed.
 */
using System;
using System.Windows.Input;
using Core.MP;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ItemsUsingSupportingEventPresenter : PresenterDialog<ItemsUsingSupportingEventModel>
    {
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowInfo;

        public ItemsUsingSupportingEventPresenter(ItemsUsingSupportingEventModel model)
            :base(model)
        {
            SLPresenter = new SmartListPresenter(model, false);

            SetTitle();

            CloseCommand = new RelayCommand(CloseWindow);
        }

        private void SetTitle()
        {
            string filter = "";
            EstimateUIDoc esti = _model.UIDoc;
            // The group-filter text goes into the title only when the estimate sums by grouping;
            // otherwise an empty string is passed.
            if (esti.FilterSumOnGrouping)
            {
                filter = RS.EWD2_GROUP_FILTER;
            }

            Title = RS.EWD2_EST_ITEMS_USING_SPT(_model.SuppEventCode, filter);
        }

        public override void Initialized()
        {
            this.TestEventList(ShowInfo);
        }

        public void ViewLoaded()
        {
            // With no items there is nothing to show, so the dialog closes after the message; if
            // nothing handles ShowInfo, the empty dialog stays open.
            if (_model.ListData.Count == 0)
            {
                if (ShowInfo != null)
                    ShowInfo(RS.EWD2_UNUSED_FILTER_CMP, (result, model) => { CloseWindow(); });
            }
        }

        public string Rate
        {
            get
            {
                // Format "n3" gives grouping and three decimals, e.g. 1234.5 becomes "1,234.500"
                // in a culture with comma grouping.
                return _model.Rate.ToString("n3");
            }
        }

        public SmartListPresenter SLPresenter { get; private set; }

        public string Title { get; private set; }

        public ICommand CloseCommand { get; private set; }
       

    }
}
