/*
 * Drives a component-picker dialog built on a SmartListPresenter over the model, handling its OK,
 * Cancel and View buttons. OK and View require exactly one selected component; OK closes as
 * accepted and Cancel closes as not accepted. View copies the selected keys into a list and opens
 * the editor for the model's division. Each editor's Closed callback calls the matching Show
 * method again, which takes the next key and returns at once once the list is empty. The view
 * supplies the edit, close and warning delegates.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ComponentSelectPresenter : PresenterDialog<ComponentSelectModel>
    {
        #region "Class Variables"
        /// <summary>
        /// Keys still waiting to be edited; filled by the View click and consumed from the front by
        /// the Show methods. It stays null until the first View click.
        /// </summary>
        private List<CmpKey> _itemKeysToEdit;
        #endregion

        #region "Constructors"
        /// <summary>
        /// The smart list is built here, so SlPresenter and its button handlers exist as soon as
        /// construction ends.
        /// </summary>
        public ComponentSelectPresenter([NotNull] ComponentSelectModel model, [NotNull] IXm8State xm8State) : base(model)
        {
            Xm8State = xm8State;
            SetupSmartListPresenter();
        }
        #endregion

        #region "Delegates"
        public delegate void CloseFormDelegate();
        public delegate void EditEquipmentDelegate(EquipmentComponentModel model);
        public delegate void EditLaborDelegate(LaborComponentModel laborComponentModel);
        public delegate void EditMaterialDelegate(MaterialComponentModel model);
        public delegate void ShowWarningDelegate(string message);
        #endregion

        #region "Class Properties"
        public EditEquipmentDelegate EditEquipmentComponent { get; set; }
        public EditLaborDelegate EditLaborComponent { get; set; }
        public EditMaterialDelegate EditMaterialComponent { get; set; }
        public CloseFormDelegate CloseForm { get; set; }
        public ShowWarningDelegate ShowWarningEvent { get; set; }
        #endregion

        #region "Class Methods"

        void SetupSmartListPresenter()
        {
            SlPresenter = new SmartListPresenter(_model); // includeTotalsClickRow: false - 196's presenter has no such option
            SlPresenter.CancelButtonClick += SlPresenterCancelButtonClick;
            SlPresenter.OkButtonClick += SlPresenterOkButtonClick;
            SlPresenter.ViewButtonClick += SlPresenterViewButtonClick;
            // The model's flags are copied once at construction; later changes to the model's
            // flags are not passed on.
            SlPresenter.Flags = _model.Flags;
        }

        public override void Initialized()
        {
            VerifyRequiredHandlers();
        }

        void VerifyRequiredHandlers()
        {
            // None
        }

        public SmartListPresenter SlPresenter { get; private set; }
        public string Title
        {
            get { return _model.Title; }
        }

        public IXm8State Xm8State { get; private set; }

        /// <summary>
        /// Each Closed callback ignores the edited model and only moves on to the next queued key
        /// of its division.
        /// </summary>
        public void EquipmentEditClosed([CanBeNull] SimpleComponentModelBase componentModel)
        {
            ShowEquipmentEdit();
        }

        public void LaborEditClosed([CanBeNull] LaborComponentModel model)
        {
            ShowLaborEdit();
        }

        public void MaterialEditClosed([CanBeNull] SimpleComponentModelBase model)
        {
            ShowMaterialEdit();
        }

        void SlPresenterOkButtonClick(object sender, EventArgs args)
        {
            makeSelection();
        }

        void SlPresenterViewButtonClick(object sender, EventArgs args)
        {
            if (!ValidateOneSelected())
            {
                return;
            }
            // Copying the selected keys into a separate list keeps the editing sequence unaffected
            // by later selection changes.
            _itemKeysToEdit = new List<CmpKey>(_model.SelectedCmpKeys.Count);
            for (int i = 0; i < _model.SelectedCmpKeys.Count; ++i)
            {
                _itemKeysToEdit.Add(_model.SelectedCmpKeys.Get(i));
            }
            // Labor and any division other than equipment or material open the labor editor.
            switch (_model.Div)
            {
                case DivTypeEnum.Equipment:
                    ShowEquipmentEdit();
                    break;
                case DivTypeEnum.Material:
                    ShowMaterialEdit();
                    break;
                // show labor 
                default:
                    ShowLaborEdit();
                    break;
            }
        }

        void ShowWarning(string message)
        {
            // The delegate is read into a local once, so the null check and the call use the same
            // value; with no handler the warning is dropped.
            ShowWarningDelegate ev = ShowWarningEvent;
            if (ev != null)
            {
                ev(message);
            }
        }

        void SlPresenterCancelButtonClick(object sender, EventArgs e)
        {
            Close(false);
        }

        void makeSelection()
        {
            if (!ValidateOneSelected())
            {
                return;
            }
            Close(true);
        }

        /// <summary>
        /// Returns true only for exactly one selection; none gives the select-at-least-one warning
        /// and two or more give the select-only-one warning.
        /// </summary>
        bool ValidateOneSelected()
        {
            string warningMsg = "";

            if (_model.SelectedCmpKeys.Count < 1)
            {
                warningMsg = RS.PL_UI_SEL_AT_LEAST_1_COMPONENT;
            }
            else if (_model.SelectedCmpKeys.Count > 1)
            {
                warningMsg = RS.PL_UI_SEL_ONLY_1_COMPONENT;
            }
            if (warningMsg.Length > 0)
            {
                ShowWarning(warningMsg);
            }
            return ((warningMsg.Length == 0));
        }

        /// <summary>
        /// DialogAccepted is set before the view is told to close, so the view can read the outcome
        /// while closing.
        /// </summary>
        void Close(bool accepted)
        {
            _model.DialogAccepted = accepted;
            CloseFormDelegate ev = CloseForm;
            if (ev != null)
            {
                ev();
            }
        }

        /// <summary>
        /// Dequeues the front key and converts its display code to the stored equipment name before
        /// the lookup. A missing component raises a warning and stops without opening an editor.
        /// The edit delegate is called without a null check, so the view must set it before View is
        /// used.
        /// </summary>
        void ShowEquipmentEdit()
        {
            if (_itemKeysToEdit.Count < 1)
            {
                return;
            }
            CmpKey key = _itemKeysToEdit[0];
            _itemKeysToEdit.RemoveAt(0);
            string name = Xm8State.Translator.CmpCodeFromDisplay
                (DivType.GetDivTypeCode(DivTypeEnum.Equipment), key.Code);
            EquipmentComponentDoc component;
            if (!_model.Pricelist.GetEquipmentComponent(name, out component))
            {
                ShowWarning(RS.PL_UI_CANT_FIND_COMPONENT(key.Code));
                return;
            }
            var cm = new EquipmentComponentModel(component);
            EditEquipmentComponent(cm);
        }

        void ShowLaborEdit()
        {
            if (_itemKeysToEdit.Count < 1)
            {
                return;
            }
            CmpKey key = _itemKeysToEdit[0];
            _itemKeysToEdit.RemoveAt(0);
            string name = Xm8State.Translator.CmpCodeFromDisplay
                (DivType.GetDivTypeCode(DivTypeEnum.Labor), key.Code);
            LaborComponentDoc component;
            if (!_model.Pricelist.GetLaborComponent(name, out component))
            {
                ShowWarning(RS.PL_UI_CANT_FIND_COMPONENT(key.Code));
                return;
            }
            // Unlike the equipment and material models, the labor model is also given the price
            // list.
            var cm = new LaborComponentModel(_model.Pricelist, component);
            EditLaborComponent(cm);
        }

        void ShowMaterialEdit()
        {
            if (_itemKeysToEdit.Count < 1)
            {
                return;
            }
            CmpKey key = _itemKeysToEdit[0];
            _itemKeysToEdit.RemoveAt(0);
            string name = Xm8State.Translator.CmpCodeFromDisplay
                (DivType.GetDivTypeCode(DivTypeEnum.Material), key.Code);
            MaterialComponentDoc component;
            if (!_model.Pricelist.GetMaterialComponent(name, out component))
            {
                ShowWarning(RS.PL_UI_CANT_FIND_COMPONENT(key.Code));
                return;
            }
            var cm = new MaterialComponentModel(component);
            EditMaterialComponent(cm);
        }

        #endregion
    }
}
