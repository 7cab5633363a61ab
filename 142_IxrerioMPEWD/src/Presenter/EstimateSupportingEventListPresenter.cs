/*
 * Drives a list of an estimate's supporting events: it exposes the model's collection and the
 * selected row, offers a context menu only while a row is selected, and opens child presenters
 * through two events that the view must subscribe to. In-place edits of a row's percent or
 * description go to ModifySptEvent. That method saves a restore point, finds the event by ID,
 * writes the new rate or description for the event's first labor efficiencies type, and passes the
 * event to ModifySptEventContinued. That step stores a copy through ED, reflects it into the price
 * list for contractor labor, marks the estimate changed and reports success to a callback, which
 * reverts the row on failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
    public class EstimateSupportingEventListPresenter : Presenter<EstimateSupportingEventListModel>
    {
        public EstimateSupportingEventListPresenter([NotNull] EstimateSupportingEventListModel model)
            : base(model)
        {
            // The menu items are built once here, so the Modify item's enabled state comes from
            // the read-only status at construction and is not re-evaluated afterwards.
            _contextMenuItemsWhenItemSelected = new List<ContextMenuController>
                                                {
                                                    new ContextMenuController(
                                                        "Modify",
                                                        RS.EWD2_MODIFY_SUPP_EVENTS,
                                                        OnShowModifySuppEvent)
                                                    {
                                                        IsEnabled = ! model.ED.IsReadOnlyStatus()
                                                    },
                                                    new ContextMenuController("Info", RS.EWD2_INFO, OnShowInfo)
                                                };
        }

        [CanBeNull]
        public List<ContextMenuController> ContextMenuItems
        {
            get
            {
                // Returning null with no selection means no context menu is offered on empty
                // space.
                if (SelectedSupportingEvent != null)
                    return _contextMenuItemsWhenItemSelected;

                return null;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
        }

        [NotNull]
        public ObservableCollection<EstimateSupportingEventListItem> EstimateSupportingEvents
        {
            get { return _model.EstimateSupportingEvents; }
        }

        [CanBeNull]
        public EstimateSupportingEventListItem SelectedSupportingEvent
        {
            get { return _selectedSupportingEvent; }
            set
            {
                // Notifies only on a real change; ContextMenuItems is notified too because its
                // result depends on the selection.
                if (value != _selectedSupportingEvent)
                {
                    _selectedSupportingEvent = value;
                    OnChange("SelectedSupportingEvent");
                    OnChange("ContextMenuItems");
                }
            }
        }

        public void RowDoubleClicked()
        {
            OnShowInfo();
        }

        public Action SendDataToExcel;
        public void SendToExcel()
        {
            // The Excel export delegate is assigned from outside and run through
            // SysAction.RunAction.
            SysAction.RunAction(SendDataToExcel);
        }

        public Action LeavingSupportingEvents;
        public void LeavingSupportingEvent()
        {
            if (LeavingSupportingEvents != null)
            {
                LeavingSupportingEvents();
            }
        }

        public void PercentEditEnded([NotNull] EstimateSupportingEventListItem itemBeingEdited)
        {
            // Updates the estimate data with the percent changed and asks for a reflect changes in PL
            var oldVal = itemBeingEdited.PreviousPercentValue;
            var newVal = itemBeingEdited.Percent;
            // A tolerance of 0.0005 ignores tiny float noise: 12.3 to 12.3004 differs by 0.0004
            // and is treated as unchanged, while 12.3 to 12.301 differs by 0.001 and triggers the
            // modify.
            if (!SysMath.DoubleEQ(oldVal, newVal, 0.0005))
            {
                // Only contractor labor rows pass changePL as true, so only they are reflected
                // into the price list.
                bool isContractorLabor = MiscStrings.TermSptLaborContractor == itemBeingEdited.LaborCode;
                ModifySptEvent(isContractorLabor, itemBeingEdited.ID, itemBeingEdited.Percent, string.Empty, true,
                               (success) =>
                               {
                                   // On failure, such as an unknown ID or an out-of-range percent,
                                   // the row shows its previous percent again.
                                   if (!success)
                                   {
                                       itemBeingEdited.Percent = oldVal;
                                   }
                               });
            }

            // The audit entry is written whether or not the value changed, as ID, old value and
            // new value, for example "7 10 12.5".
            var stringBuilder = string.Format("{0} {1} {2}", itemBeingEdited.ID, oldVal, newVal);
            _model.ED.ProjectAuditTrail(AuditType.SUPPORTING_EVENT, stringBuilder);
        }

        public void DecriptionEditEnded([NotNull] EstimateSupportingEventListItem itemBeingEdited)
        {
            // Updates the estimate data with the description changed and asks for a reflect changes in PL
            var oldDesc = itemBeingEdited.PreviousDescription;
            var newDesc = itemBeingEdited.Desc;
            if (oldDesc != newDesc)
            {
                bool isContractorLabor = MiscStrings.TermSptLaborContractor == itemBeingEdited.LaborCode;
                // Percent 0.0 with isPercent false means only the description is written to the
                // event.
                ModifySptEvent(isContractorLabor, itemBeingEdited.ID, 0.0, newDesc, false,
                              (success) =>
                              {
                                  if (!success)
                                  {
                                      itemBeingEdited.Desc = oldDesc;
                                  }
                              });
            }
        }

        public override void Initialized()
        {
            TestEventList(ShowItemsUsingSupportingEvent);
        }

        public void RefreshData()
        {
            _model.RefreshData();
        }

        private void OnShowInfo()
        {
            ItemsUsingSupportingEventModel itemsUsingSupportingEventModel =
                GetItemsUsingSupportingEventModelForCurrentRow();

            // The handler is copied to a local before the null check, so it cannot become null
            // between the check and the call.
            var evt = ShowItemsUsingSupportingEvent;
            if (itemsUsingSupportingEventModel != null && evt != null)
            {
                var childPresenter = new ItemsUsingSupportingEventPresenter(itemsUsingSupportingEventModel);
                evt(childPresenter);
            }
        }

        private void OnShowModifySuppEvent()
        {
            var childModel = GetModifySuppEvInfoModelForCurrentRow();

            var evt = ShowModifySupportingEventInfo;
            if (childModel != null && evt != null)
            {
                var childPresenter = new ModifySupportingEventInfoPresenter(childModel);
                // On an accepted dialog, the edited doc is committed with price list reflection
                // and an empty completion callback. The selected row's Desc and Percent are then
                // refreshed from the child model's doc for the estimate's LaborEfficienciesType.
                childPresenter.WindowClosedEvent += modifyModel =>
                                                    {
                                                        if (modifyModel.DialogAccepted)
                                                        {
                                                            ModifySptEventContinued(
                                                                modifyModel.SupportingEventDoc,
                                                                _model.ED.LaborEfficienciesType,
                                                                true,
                                                                _ => 
                                                                { });

                                                            SelectedSupportingEvent.Desc = childModel.SupportingEventDoc.GetDesc(_model.ED.LaborEfficienciesType);
                                                            SelectedSupportingEvent.Percent = childModel.SupportingEventDoc.GetRate(_model.ED.LaborEfficienciesType);
                                                        }
                                                    };
                evt(childPresenter);
            }
        }

        /// <summary>
        /// Adapts AskYesNoQuestion to the Action&lt;bool?&gt; callback shape that
        /// ReflectChangesInPriceList expects.
        /// </summary>
        private void DoYesNoQuestion([NotNull] string question,
                                     [NotNull] Action<bool?> callback)
        {
            AskYesNoQuestion(question, t =>
                                          callback(t));
        }

        [CanBeNull]
        internal ItemsUsingSupportingEventModel GetItemsUsingSupportingEventModelForCurrentRow()
        {
            var doc = SelectedSupportingEvent.Doc;
            // A row whose Doc is null yields null, which makes OnShowInfo skip opening the child.
            return doc == null
                    ? null
                    : new ItemsUsingSupportingEventModel(_model.EdPL, doc);
        }

        [CanBeNull]
        internal ModifySupportingEventInfoModel GetModifySuppEvInfoModelForCurrentRow()
        {
            var doc = SelectedSupportingEvent.Doc;
            var ed = _model.ED;
            return doc == null
                    ? null
                    : new ModifySupportingEventInfoModel(ed.Xm8State,
                                                         doc,
                                                         ed.GetFirstLaborEfficienciesUsedForSpt(doc.ID, doc.Div),
                                                         false);
        }
        
        public void ModifySptEvent(bool changePL,
                                    int id,
                                    double percent,
                                    [NotNull] string desc,
                                    bool isPercent,
                                    [NotNull] Action<bool> OnComplete)
        {
            var ed = _model.ED;
            // The restore point is saved before any change, and only when a UI exchange is
            // attached.
            if (ed.UIExchange != null)
            {
                ed.UIExchange.EDCommSaveRestorePoint(RS.EWD2_MODIFY_LABOR_ON_SUPP_EVENTS);
            }

            SuppEventsDoc sptEvents = ed.SupportingEvents;

            SuppEventDoc thisEvent;
            // An unknown ID reports false and changes nothing.
            if (!sptEvents.Get(id, out thisEvent))
            {
                OnComplete(false);
                return;
            }

            LaborEfficienciesType laborEfficienciesType = ed.GetFirstLaborEfficienciesUsedForSpt(thisEvent.ID,
                                                                                                 thisEvent.Div);

            if (isPercent)
            {
                // Rejects any absolute value above 99.999. For example, -100 gives an absolute
                // value of 100, which shows a warning and reports false, while 99.999 and -50 both
                // pass.
                if (SysMath.CompareDoubles(Math.Abs(percent), 99.999) > 0)
                {
                    SendWarning(RS.EWD2_INVALID_VALUE);
                    OnComplete(false);
                    return;
                }
                thisEvent.PutRate(laborEfficienciesType, percent);
            }
            else
            {
                thisEvent.PutDesc(laborEfficienciesType, desc);
            }


            ModifySptEventContinued(thisEvent, laborEfficienciesType, changePL, OnComplete);

            
        }

        private void ModifySptEventContinued([NotNull] SuppEventDoc suppEvent,
                                           LaborEfficienciesType laborEfficienciesType,
                                           bool changePL,
                                           [NotNull] Action<bool> OnComplete)
        {
            var ed = _model.ED;
            // A new SuppEventDoc is built from the event, and its description and rate for the
            // chosen type are put on explicitly before ED stores it under the same ID.
            var suppEventAdd = new SuppEventDoc(suppEvent);
            suppEventAdd.PutDesc(laborEfficienciesType, suppEvent.GetDesc(laborEfficienciesType));

            var rate = suppEvent.GetRate(laborEfficienciesType);
            suppEventAdd.PutRate(laborEfficienciesType, rate);
            ed.ModifySptEvent(suppEventAdd.ID, suppEventAdd);

            // new PL Logic
            if (changePL)
            {
                // With price list reflection, the changed flag and OnComplete(true) run only when
                // the model invokes the completion action. Errors and questions go through
                // OnShowError and DoYesNoQuestion.
                _model
                    .ReflectChangesInPriceList(suppEventAdd,
                                               OnShowError,
                                               DoYesNoQuestion,
                                               () =>
                                               {
                                                   if (ed.UIExchange != null)
                                                   {
                                                       ed.UIExchange.EDCommSetChanged();
                                                   }
                                                   OnComplete(true);
                                               });
            } else 
            {
                // Without price list reflection, the estimate is marked changed and success is
                // reported at once.
                if (ed.UIExchange != null)
                {
                    ed.UIExchange.EDCommSetChanged();
                }
                OnComplete(true);
            }
        }

        private void OnShowError([NotNull] string error)
        {
            ShowError(error);
        }

        /// <summary>
        /// If no handler is subscribed to these events, the Info and Modify actions do nothing.
        /// </summary>
        public event System.Action<ItemsUsingSupportingEventPresenter> ShowItemsUsingSupportingEvent;
        public event System.Action<ModifySupportingEventInfoPresenter> ShowModifySupportingEventInfo;
        private List<ContextMenuController> _contextMenuItemsWhenItemSelected;
        private EstimateSupportingEventListItem _selectedSupportingEvent;
    }
}
