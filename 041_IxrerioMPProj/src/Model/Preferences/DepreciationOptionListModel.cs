/*
 * Keeps the depreciation defaults document in step with editable models. One model covers the
 * unassigned state, identified by "00", and StateDepModelList holds one model per state entry. The
 * document is either passed in or read asynchronously from the profile's system settings, and
 * CompleteSetup builds the models only once it is present. Each model's change event leads to
 * SaveOption, which copies that model into the document entry whose State equals the model's
 * UniqueID and sets change flags. Adding from a DeprOptAddEditModel and deleting a state update
 * the document, the model list and the used-state list together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static Core.Data.PreferenceChanges;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Model.Preferences
{
    // List model definition for depreciation options preferences
    public partial class DepreciationOptionListModel : IPreferenceModel, IModel
    {
        #region Fields

        /// <summary>
        /// State codes that have their own entry. AddStateInfo adds them without repeats and
        /// DeleteClick removes them.
        /// </summary>
        private readonly List<string> _usedStates;

        #endregion

        #region Delegates

        /// <summary>
        /// Signature of AddStateInView, which is called with a state code each time a state model
        /// is added.
        /// </summary>
        internal delegate void AddStateInViewDelegate(string stateName);

        internal delegate void OnPropertyChangedDelegate(string propertyName);

        #endregion

        #region Ctors

        public DepreciationOptionListModel(
            [NotNull] IXm8State xState,
            [NotNull] DepreciationDefaultsDoc depDoc,
            [NotNull] DepreciationChangeFlags changeFlags)
        {
            // Init vars
            _changeFlags = changeFlags;
            _xm8State = xState;
            _depDefaultsDoc = depDoc;
            _usedStates = new List<string>();

            // Without a document, setup finishes later in a load callback. Until then
            // _depDefaultsDoc, DefaultDepOptionsModel and StateDepModelList hold no data, and the
            // other methods depend on the document being present.
            if (_depDefaultsDoc == null)
            {
                // Get the deprec. from the profile data
                GetDepDocFromXm8State(CompleteSetup);
            }
            else
            {
                // Data provided by user
                CompleteSetup();
            }
        }

        #endregion

        #region Depreciation Option Model

        private DepreciationControlModel _defaultDepOptionsModel;

        public DepreciationControlModel DefaultDepOptionsModel
        {
            get { return _defaultDepOptionsModel; }
            set { _defaultDepOptionsModel = value; }
        }

        #endregion

        #region Implementation of IPreferenceModel

        private DepreciationChangeFlags _changeFlags;

        /// <summary>
        /// Exposed as object for IPreferenceModel; SaveOption sets these flags as options are
        /// edited.
        /// </summary>
        public object ChangeFlags
        {
            get { return _changeFlags; }
        }

        #endregion

        #region Properties

        [NotNull]
        private readonly IXm8State _xm8State;

        internal IXm8State Xm8State
        {
            [NotNull] get { return _xm8State; }
        }

        /// <summary>
        /// A read-only wrapper over the live list, so later additions and removals show through it.
        /// </summary>
        internal ReadOnlyCollection<string> UsedStates
        {
            [NotNull]
            get { return _usedStates.AsReadOnly(); }
        }

        /// <summary>
        /// Optional; when it is null, added states are not reported to the view.
        /// </summary>
        internal AddStateInViewDelegate AddStateInView { get; set; }

        // Deprication Document
        private DepreciationDefaultsDoc _depDefaultsDoc;

        /// <summary>
        /// The unassigned-state values as they were at setup; SaveOption compares the default model
        /// against them.
        /// </summary>
        private DepreciationDefaultDoc _origUnassignedStateDoc;

        /// <summary>
        /// Pairs each state code with its model, in load or add order; GetStateDepModel returns the
        /// first pair with a matching code.
        /// </summary>
        internal readonly List<KeyValuePair<string, DepreciationControlModel>> StateDepModelList = new List<KeyValuePair<string, DepreciationControlModel>>();

        #endregion

        #region Private

        private void GetDepDocFromXm8State(Action onComplete)
        {
            // The callback loads the document before calling onComplete, so CompleteSetup always
            // runs with _depDefaultsDoc assigned.
            _xm8State.Xm8Tables.ProfileData.GetAsync(
                ProfileDataTypes.SystemSettings,
                (bytes) =>
                {
                    LoadDepDoc(bytes);

                    SysAction.RunAction(onComplete);
                });
        }

        private void LoadDepDoc([CanBeNull] byte[] bytes)
        {
            // Get the settings from the profile data database and read in the
            // depreciation defaults
            var doc = new SystemSettingsDoc();
            // Null bytes leave a new settings document in place, and a failed load is replaced by
            // a new one. Either way, the defaults then come from a new document.
            if (bytes != null && !doc.Load(bytes, true))
            {
                doc = new SystemSettingsDoc();
            }

            _depDefaultsDoc = doc.DepreciationDefaults;
        }

        internal void RefreshListData()
        {
            // Iterate through the depreciation doc elements
            StateDepModelList.Clear();

            foreach (DepreciationDefaultDoc depDoc in _depDefaultsDoc)
            {
                // Check for unassigned state
                if (depDoc.State == "00")
                {
                    // Depreciation rules for the unassigned state
                    if (!ReferenceEquals(DefaultDepOptionsModel, null))
                        SetValuesFromDoc(depDoc, ref _defaultDepOptionsModel);
                }
                else
                {
                    // Add the state info to the list
                    AddStateInfo(depDoc);
                }
            }
        }

        /// <summary>
        /// Runs once _depDefaultsDoc is set, at once or after the profile load. SaveOption writes the
        /// models back into the doc's own entries, so the unassigned-state rules are kept as a copy to
        /// compare against; then the default model is built and the state list filled.
        /// </summary>
        private void CompleteSetup()
        {
            _origUnassignedStateDoc = new DepreciationDefaultDoc(UnassignedStateDefaults());

            // UniqueID "00" is what lets SaveOption match this model to the unassigned-state
            // entry.
            _defaultDepOptionsModel = new DepreciationControlModel(_xm8State.IsAvailable, _xm8State.SystemSettings.MaxDepreciationLimit)
            {
                UniqueID = "00"
            };
            // From here on, each change event from the default model is written back by
            // SaveOption.
            _defaultDepOptionsModel.DepreciateOptionsChanged += OnDefaultDepOptionsChanged;

            // Runs after the handler is attached, so the "00" values are copied into a model that
            // is already subscribed.
            RefreshListData();
        }

        /// <summary>
        /// Gives one state its own model, keyed and identified by the state code, lists it and marks
        /// the state as used, then tells the view.
        /// </summary>
        private void AddStateInfo([NotNull] DepreciationDefaultDoc depDoc)
        {
            var model = new DepreciationControlModel(_xm8State.IsAvailable, _xm8State.SystemSettings.MaxDepreciationLimit)
            {
                UniqueID = depDoc.State
            };
            // Values are copied before subscribing, so loading them here never reaches SaveOption.
            SetValuesFromDoc(depDoc, ref model);
            model.DepreciateOptionsChanged += OnStateDepOptionsChanged;

            StateDepModelList.Add(new KeyValuePair<string, DepreciationControlModel>(depDoc.State, model));
            if (!_usedStates.Contains(depDoc.State))
                _usedStates.Add(depDoc.State);

            AddStateInView?.Invoke(depDoc.State);
        }

        private void OnDefaultDepOptionsChanged(DepreciationControlModel mdl)
        {
            SaveOption(mdl);
        }

        private void OnStateDepOptionsChanged(DepreciationControlModel mdl)
        {
            SaveOption(mdl);
        }

        #endregion

        #region Implementation of IModel

        private static void SetValuesFromDoc(
            [NotNull] DepreciationDefaultDoc doc,
            [NotNull] ref DepreciationControlModel model)
        {
            // Copies field by field, and SetValuesToDoc mirrors it. A new depreciation field needs
            // both methods, plus AddDeprOptFromAddModel and the change flags in SaveOption.
            model.DepreciateMaterialChecked = doc.DeprMat;
            model.DepreciateNonMaterialChecked = doc.DeprNonMat;
            model.DepreciateRemovalChecked = doc.DeprRemoval;
            model.DepreciateOPChecked = doc.DeprOP;
            model.DepreciateSalesTaxChecked = doc.DeprSalesTax;
            model.MaxDepreciation = doc.MaxDepreciation;
            model.MinDepreciation = doc.MinDepreciation;
        }

        private static void SetValuesToDoc(
            [NotNull] DepreciationControlModel model,
            [NotNull] ref DepreciationDefaultDoc doc)
        {
            doc.DeprMat = model.DepreciateMaterialChecked;
            doc.DeprNonMat = model.DepreciateNonMaterialChecked;
            doc.DeprRemoval = model.DepreciateRemovalChecked;
            doc.DeprOP = model.DepreciateOPChecked;
            doc.DeprSalesTax = model.DepreciateSalesTaxChecked;
            doc.MaxDepreciation = model.MaxDepreciation;
            doc.MinDepreciation = model.MinDepreciation;
        }

        [NotNull]
        internal DepreciationDefaultDoc UnassignedStateDefaults()
        {
            DepreciationDefaultDoc depDoc;
            // A null out value is replaced by a new entry, so callers never receive null.
            _depDefaultsDoc.GetDefaultsForUnassignedState(out depDoc);
            return depDoc ?? new DepreciationDefaultDoc();
        }

        #endregion

        #region Implementation of IModel

        internal DepreciationControlModel GetStateDepModel(string state)
        {
            // Linear search that returns null when no pair has the code.
            return StateDepModelList == null
                ? null
                : StateDepModelList.Where(item => item.Key.Equals(state))
                    .Select(item => item.Value)
                    .FirstOrDefault();
        }

        internal bool AddDeprOptFromAddModel([NotNull] DeprOptAddEditModel addModel)
        {
            var stateName = addModel.GetStateUnmaskedText();

            // Check if the state exist in the list.
            DepreciationDefaultDoc resDoc;
            // The test below treats a result whose State is "00" as meaning the state has no entry
            // of its own yet. Any other State means the entry already exists, and nothing is
            // added.
            _depDefaultsDoc.Get(stateName, out resDoc);

            if (resDoc.State != "00")
                return false;

            // State is not in the list. Add change settings to coderesource doc and to the UI list
            var doc = new DepreciationDefaultDoc
            {
                State = stateName,
                Country = addModel.CountryText,
                DeprMat = addModel.DepreciateMaterialChecked,
                DeprNonMat = addModel.DepreciateNonMaterialChecked,
                DeprOP = addModel.DepreciateOPChecked,
                DeprRemoval = addModel.DepreciateRemovalChecked,
                DeprSalesTax = addModel.DepreciateSalesTaxChecked,
                MinDepreciation = addModel.MinDepreciation,
                MaxDepreciation = addModel.MaxDepreciation
            };

            // The entry goes into the document before the model is built, so SaveOption can find
            // it when the new model is edited.
            _depDefaultsDoc.Add(doc);
            AddStateInfo(doc);

            return true;
        }

        internal bool SaveOption(DepreciationControlModel model)
        {
            // Find this doc based on the state name.
            DepreciationDefaultDoc doc;
            // An empty document returns false and nothing is written.
            if (!_depDefaultsDoc.GetFirst(out doc))
                return false;

            do
            {
                // A null model never matches, so the scan ends with false. Otherwise the first
                // entry carrying the model's code is the one updated.
                if (model != null && model.UniqueID == doc.State)
                {
                    // Combine the model and document data
                    SetValuesToDoc(model, ref doc);

                    // For the changeflag evaluate the current with the original values
                    if (ReferenceEquals(model, DefaultDepOptionsModel))
                    {
                        _changeFlags.DepreciateMaterialChanged = _origUnassignedStateDoc.DeprMat != model.DepreciateMaterialChecked;
                        _changeFlags.DepreciateNonMaterialChanged = _origUnassignedStateDoc.DeprNonMat != model.DepreciateNonMaterialChecked;
                        _changeFlags.DepreciateOPChanged = _origUnassignedStateDoc.DeprOP != model.DepreciateOPChecked;
                        _changeFlags.DepreciateRemovalChanged = _origUnassignedStateDoc.DeprRemoval != model.DepreciateRemovalChecked;
                        _changeFlags.DepreciateSalesTaxChanged = _origUnassignedStateDoc.DeprSalesTax != model.DepreciateSalesTaxChecked;
                        _changeFlags.MaxDepreciationChanged = SysMath.CompareDoubles(_origUnassignedStateDoc.MaxDepreciation, model.MaxDepreciation) != 0;
                        _changeFlags.MinDepreciationChanged = SysMath.CompareDoubles(_origUnassignedStateDoc.MinDepreciation, model.MinDepreciation) != 0;
                    }
                    else
                    {
                        // State entries have no snapshot, so any edit simply sets this one flag,
                        // and it is never cleared here.
                        _changeFlags.DepreciationStateDefaultsChanged = true;
                    }

                    // Done
                    return true;
                }
            } while (_depDefaultsDoc.GetNext(ref doc));

            return false;
        }

        internal bool DeleteClick([NotNull] string selectedState)
        {
            // Get the item from the depreciation doc list
            DepreciationDefaultDoc resDoc;
            // The "00" entry cannot be deleted this way. A failed lookup or a "00" result returns
            // false and changes nothing.
            if (_depDefaultsDoc.Get(selectedState, out resDoc) && resDoc.State != "00")
            {
                // Just mark the item for deletion in the coderesource doc.
                _depDefaultsDoc.Remove(resDoc);
                // Also remove from the list of used states
                _usedStates.Remove(selectedState);

                // Remove the item from the displayed list
                if (!ReferenceEquals(StateDepModelList, null))
                {
                    // Only the first pair with that code is removed. The break is required because
                    // removing from a List while enumerating it throws on the next step.
                    foreach (var pair in StateDepModelList.Where(item => item.Key == selectedState))
                    {
                        StateDepModelList.Remove(pair);
                        break;
                    }
                }

                return true;
            }

            return false;
        }

        #endregion
    }
}
