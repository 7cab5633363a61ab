/*
 * Saves the current transfer container as a macro under a code and description typed by the user.
 * Initialize supplies the container and the label filter. The host must also set AskYesNoQuestion
 * and ShowWarning before OkClicked runs, because both are invoked with no null check. OkClicked
 * validates the code and asks the macro table whether it exists. AddMacroIfNotExists then either
 * adds a new MacroDoc, or loads the existing one and passes it to ShowYesNo, which on a yes
 * deletes the old macro and adds a fresh one. Each path ends by passing a result to OnComplete,
 * either directly or from the warning's closed callback.
 */
using System;
using Ixrerio.Data.ProjDoc;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model.LinHelpers;

namespace Ixrerio.MP.EWD.Model.Macro
{
    public class MacroSaveModel : IModel
    {
        /// <summary>
        /// Fixed at 0 and handed to MacroManager once, in the constructor.
        /// </summary>
        private int _grpID;
        private LabelFilters _filterType;
        private TransferContainerDoc _container;
        private MacroManager _macroManager;
        /// <summary>
        /// Host callback that asks a yes/no question and passes the answer to the given
        /// continuation.
        /// </summary>
        public Action<string, Action<bool>> AskYesNoQuestion;
        /// <summary>
        /// Host callback that shows a warning. The flow continues only from the closed callback
        /// passed to it.
        /// </summary>
        public Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowWarning;

        public EDPL EdPL
        {
            get;
            private set;
        }

        /// <summary>
        /// ED and Xm8State are read through EdPL on every access, so they need a non-null EdPL.
        /// </summary>
        public EstData ED
        {
            get
            {
                return EdPL.ED;
            }
        }

        public IXm8State Xm8State
        {
            get
            {
                return EdPL.ED.Xm8State;
            }
        }

        public bool DialogAccepted { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public MacroSaveModel(EDPL edpl)
        {
            EdPL = edpl;
            _grpID = 0;

            _macroManager = new MacroManager(edpl, _grpID);
        }

        /// <summary>
        /// Sets the container that AddMacroAsync saves and the filter that SetFilterType applies.
        /// Call it before OkClicked.
        /// </summary>
        public void Initialize(TransferContainerDoc container, LabelFilters filterType)
        {
            _container = container;
            _filterType = filterType;
        }

        /// <summary>
        /// Sets the one Cat flag that matches the filter, for example Labor sets CatLabor. Any
        /// other LabelFilters value changes nothing. This method only sets flags to true and never
        /// clears one.
        /// </summary>
        private void SetFilterType([NotNull] MacroDoc macroDoc)
        {
            switch (_filterType)
            {
                case LabelFilters.Materials:
                    macroDoc.CatMaterials = true;
                    break;
                case LabelFilters.Equipment:
                    macroDoc.CatEquipment = true;
                    break;
                case LabelFilters.Labor:
                    macroDoc.CatLabor = true;
                    break;
                case LabelFilters.EXTRA:
                    macroDoc.CatOther = true;
                    break;
            }
        }

        internal void OkClicked(Action<bool> OnComplete)
        {
            // A null code or description is treated as empty text.
            string macCode = Code ?? string.Empty;
            string macDesc = Description ?? string.Empty;

            // A code of only whitespace, such as "  ", counts as empty. The code is not trimmed
            // after this check, so the untrimmed text is what gets validated and saved.
            if (macCode.Trim().Length == 0)
            {
                ShowWarning(RS.EWD2_MACRO_CODE_EMPTY, (result, model) => OnComplete(false));
                return;
            }

            if (!ValidData.IsValidForDataTransfer(macCode))
            {
                ShowWarning(RS.EWD2_MACRO_CODE_INVALID, (result, model) => OnComplete(false));
                return;
            }

            // check if the macro exists.
            var macroTable = _macroManager.GetMacroTbl();

            // The rest of the save runs inside this callback, once the table reports whether the
            // code exists.
            macroTable.ExistsAsync(macCode,
                (exists) =>
                {
                    AddMacroIfNotExists(exists, macCode, macDesc, OnComplete);
                });
        }

        private void AddMacroIfNotExists(bool exists, [NotNull] string macCode, string macDesc, Action<bool> OnComplete)
        {
            if (exists)
            {
                // ask if the user wants to replace it.
                var macroTable = _macroManager.GetMacroTbl();
                // Loads the stored macro's bytes. If there are no bytes or the load fails, the
                // user is warned that the macro cannot be replaced, and OnComplete receives false.
                macroTable.GetAsync(macCode,
                    (bytes) =>
                    {
                        var macDoc = new MacroDoc();
                        if (bytes == null || !macDoc.Load(bytes, true))
                        {
                            ShowWarning(RS.SYSTEM_MACRO_CANNOT_BE_REPLACED(macCode),
                                (result, model) => { if (OnComplete != null) OnComplete(false); });
                            return;
                        }
                        
                        // The loaded document takes the new code and description before the user
                        // is asked about replacing it.
                        macDoc.Code = macCode;
                        macDoc.Desc = macDesc;

                        ShowYesNo(macCode, macDesc, macDoc, OnComplete);
                    });
            }
            else
            {
                // No macro has this code, so a new document carries only the code, the description
                // and the filter flag.
                var macDoc = new MacroDoc()
                {
                    Code = macCode,
                    Desc = macDesc
                };

                SetFilterType(macDoc);

                // OnComplete gets what the add reports as success.
                _macroManager.AddMacroAsync(macDoc, _container, (success) =>
                    {
                        if (OnComplete != null)
                        {
                            OnComplete(success);
                        }
                    });
            }
        }

        /// <summary>
        /// On a yes, this deletes the macro by code and then adds a fresh document. Unlike
        /// AddMacroIfNotExists, it calls OnComplete without a null check.
        /// </summary>
        private void ShowYesNo(string macCode, string macDesc, MacroDoc macDoc, Action<bool> OnComplete)
        {
            AskYesNoQuestion(RS.EWD2_MACRO_EXISTS_REPLACE,
                (replace) =>
                {
                    if (replace)
                    {
                        SetFilterType(macDoc);

                        _macroManager.DeleteMacroAsync(macCode, (deleted) =>
                        {
                            // macroDoc.mac_id is now gone. Create a new macroDoc.

                            if (deleted)
                            {
                                // The fresh document carries only the code, the description and
                                // the filter flag. Nothing else from the loaded document comes
                                // across.
                                macDoc = new MacroDoc()
                                {
                                    Desc = macDesc,
                                    Code = macCode
                                };
                                SetFilterType(macDoc);

                                _macroManager.AddMacroAsync(macDoc, _container, (success) => OnComplete(success));
                                
                            }
                            else
                            {
                                // The delete reported failure, so the user is warned, no add is
                                // attempted, and OnComplete receives false.
                                ShowWarning(RS.EWD2_CANT_DELETE_MACRO,
                                   (result, model) => OnComplete(false));
                            }
                        });

                    }
                    else
                    {
                        // The user declined the replacement, so OnComplete receives false with no
                        // warning shown.
                        OnComplete(false);
                    }
                });
        }
    }
}
