/*
File:       PL_Data2.cs

Namespace:  Ixrerio.Busi.PLData
Class:      PL_Data2

Summary:    Handles all price list data interaction.

Description:
            The tasks of data manipulation, data retrieval, updates, and etc., of
            a price list is contained in the exposed methods of this class.
*/
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using Ixrerio.Busi.PL;
using CoreSys = Core.Sys;
using Core.Sys;
using PL = Ixrerio.Busi.PL;
using Core.Data;
using Core.Data.Res;
using Ixrerio.Data;
using PLDoc = Ixrerio.Data.PLDoc;
using Ixrerio.Data.PLDoc;
using Res = Ixrerio.Data.Res.RS;
using Transfer = Ixrerio.Busi.Transfer;
using System.ComponentModel;
using ProjectPLShared = Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.Transfer;


namespace Ixrerio.Busi.PLData
{
    // ==============  CLASS PL_Data2 =================
    //
    // Class PL_Data2
    // Base Class:        System.IDisposible
    // Project:           Ixrerio.Busi.PLData
    //
    // Description:
    //    Handles all Data interaction within a Price List
    //
    // ------------------------------------------------

    /// <summary> Data Manipulation and Interaction Class for a Price List.
    /// PDC Certified
    ///
    /// Description:
    /// The tasks of data manipulation, data retrieval, updates, and etc., of the various data 
    /// items contained in a price list and interaction with resulting user interface views
    /// using a controller/data Context model is contained in the exposed functions.
    /// </summary>
    public partial class PL_Data2 : IDisposable
    {
        #region Context access, delete, copy and close methods

		/// <summary>
		/// Add a new Material Component
		/// </summary>
		/// <param name="contextIndex">contextIndex of the new component otherwise -1 if the function failed</param>
		/// <param name="cmp">Unique code for newly added component</param>
		/// <returns>error reason if failure otherwise null if successful</returns>
		public ContextResult AddCmpMat(out int contextIndex, string cmp)
		{
			contextIndex = -1;
			ContextResult result = null;
            MaterialComponentDoc newPlComponent = new MaterialComponentDoc();
            // The undo snapshot is taken before the code is set. On a duplicate code, Failed
            // discards it so no undo step is left behind.
            _undoList.Before(_contextPL.GetDataPath());
            newPlComponent.SetRawCode(cmp);
			CmpMatDocView newView = new CmpMatDocView(newPlComponent);

			try
			{
				this.PL.AddMaterialComponent(newView.GetDoc<MaterialComponentDoc>());
				// The undo "after" state is a separate view built from newView, not newView
				// itself, which the context goes on to edit.
				_undoList.After(new CmpMatDocView(newView, false));
				// The context is opened only after the add succeeds. On a duplicate, contextIndex
				// stays at -1 and the returned result holds the DuplicateException, whose AlternativeCode
				// the paste methods reuse.
				contextIndex = Add(new CmpMat_Context(this.PL, newView, _contextPL, _undoList));
			}
			catch (DuplicateException e)
			{
				_undoList.Failed();
				result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    Res.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.CmpMat, false), cmp),
					e);
			}

			return result;
		}

        /// <summary>
        /// Duplicates the specified Material component into a new material component
        /// </summary>
        /// <param name="cmp">Material component code to duplicate</param>
        /// <param name="newCmp">New material component code of the duplicated component</param>
        /// <returns>ContextResult describing any error</returns>
        public ContextResult DuplicateCmpMat(string cmp, out string newCmp)
        {
            ContextResult result = null;
            // newCmp stays empty when the source component is not found.
            newCmp = "";

            MaterialComponentDoc mat;
            if(_plDocView._pl.GetMaterialComponent(cmp, out mat) == true)
            {
                // The undo snapshot is taken only when the source exists, so a not-found call
                // leaves no undo entry.
                _undoList.Before(_contextPL.GetDataPath());
                MaterialComponentDoc newDoc = _plDocView._pl.DuplicateMaterialComponent(mat);
                // The copy gets a code chosen by the price list, which is returned so the caller
                // can open it.
                newCmp = newDoc.Code;
                _undoList.After(new CmpMatDocView(newDoc));
            }
            else
            {
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.NotFound,
                    "Cannot duplicate the specified material component because it could not be found in the price list",
                    new Exception("Cannot duplicate the specified material component because it could not be found in the price list"));
            }

            return result;
        }

		/// <summary>
		/// Gets a context associated with a material component
		/// </summary>
		/// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
		/// PL_Data.OpenCmpMat, or PL_Data.AddCmpMat</param>
		/// <returns>The context or null if the requested context is not opened</returns>
		public CmpMat_Context GetCmpMat(int context)
		{
			// An index that is not open returns null rather than throwing. A context of another
			// type at that index throws InvalidCastException.
			if(_contexts.ContainsKey(context))
				return (CmpMat_Context)_contexts[context];
			else
				return null;
		}


		/// <summary>
		/// Deletes Material Component(s) by looking through all component codes within the specified CodeSet(s) or if neither
		///  CodeSet is specified, all codes are deleted
		/// </summary>
		/// <param name="notifyFunc">Prototype Delegate function for cost changing progress  if any of the components are to be deleted are used in any estimate(s) , or null to ingore any notification</param>
		/// <param name="cmpCodes">List of Codes to delete</param>
		/// <param name="keepItemUnitPrices">Flag indicating to keep unit prices, when cost components are used and are removed </param>
		/// <returns> true if deleted, false if not deleted (no matching components found) </returns>
		public bool DeleteCmpMat(PriceList.ComponentModifyProgressNotify notifyFunc, List<string> cmpCodes, bool keepItemUnitPrices)
		{
			// Deleting can touch items throughout the price list, so the undo entry captures full
			// views of the whole list before and after the removal.
			PlDocView fullPlView = new PlDocView(_plDocView, true);
			_undoList.Before(_contextPL.GetDataPath(), fullPlView);
			_plDocView._pl.RemoveMaterialComponents(notifyFunc, cmpCodes, keepItemUnitPrices);
			PlDocView fullPlView2 = new PlDocView(_plDocView, true);
			_undoList.After(fullPlView2);
			// Always true, whether or not any code in cmpCodes matched.
			return true; 
		}


		/// <summary>
		/// For cleanup only, checks to see if any cost within the specified context has 
		/// been modified, if so will update all generated items if save is true and
		/// any generated QE will have to be regenerated.
		/// If save is false any modification will be undone
		/// </summary>
		/// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
		/// PL_Data.OpenCmpMat, or PL_Data.AddCmpMat</param>
		/// <param name="notifyFunc">Prototype Delegate function for cost changing progress  if cost changes are found and to be saved and are used in an estimate, or null to ingore any notification</param>
		/// <param name="keepItemUnitPrices">Flag indicating to keep unit prices, when cost components are used and are removed </param>
		/// <returns>ContextResult describing any error</returns>
		public ContextResult CloseCmpMat(int context, PriceList.ComponentModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
		{
			// Changes are always saved here (the first argument is true). An index that is not
			// open makes GetCmpMat return null, so this call throws NullReferenceException.
			return this.GetCmpMat(context).HandleCostChanges(true, notifyFunc, keepItemUnitPrices);
		}


        /// <summary>
        /// Paste Material Component(s) from a container into the price list.
        /// This method will add number of Material Components to the price list. 
        /// If a specified component already exists in the pricelist and they are different 
        /// it will ask the user what to do with that component.  If all components are found and
        /// are not different then all will be copies will be canceled.
        /// </summary>
        /// <param name="containerDoc">Transfer Doc Containing Material Components To Copy</param>
        /// <param name="askQuestion">Function to call for asking user what to do when a component is to be pasted in that already exists in the PL, or null if any asking is to be avoided</param>
        /// <returns>Success if all Material Component(s) were paste</returns>
        public bool PasteCmpMat(TransferContainerDoc containerDoc, AskPasteQuestionCmp askQuestion)
        {
            // A currency mismatch rejects the whole paste before any undo group is opened, so
            // nothing changes.
            if (CurrencyDoc.IsValidForPaste(containerDoc.Currency, this._plDocView._pl.PLDoc.PLInfo.Currency) == false)
            {
                return false;
            }

            int failCount = 0;

            // Every add and edit made during the paste is recorded in one undo group, so a failure
            // part-way can be rolled back as a single step.
            UndoGroupBegin();
            TransferComponentDoc tMat = new TransferMaterialComponentDoc();
            // An empty container skips the loop. The empty undo group is still closed, and the
            // call returns true.
            if (containerDoc.Components.MaterialComponents.GetFirst(tMat) == true)
            {
                bool alreadyAsked = false;
                bool applyToAll = false;
                bool updateItems = false;
                PriceList.ComponentModifyProgressNotify notify = null;
                // These answers live outside the loop so that an "apply to all" choice carries
                // over to the later conflicting components.
                DuplicateResolutionAnswer duplicateResolution = DuplicateResolutionAnswer.UseOriginal;

                do
                {
                    bool addedHere = false;
                    int index = -1;
                    ContextResult result = null;
                    MaterialComponentDoc mat = new MaterialComponentDoc();
                    tMat.Fill(mat);
                    MaterialComponentDoc fileMat;
                    if (this.PL.GetMaterialComponent(mat.Code, out fileMat) == true)
                    {
                        // record already exists
                        if (mat.IsDifferent(fileMat) == false) // skip if not different from existing doc
                            continue;

                        // Once the user picks "apply to all", later conflicts reuse the same
                        // answer, update flag and notify callback without asking again. With a
                        // null askQuestion the preset Ignore answer applies.
                        if (applyToAll == false && askQuestion != null)
                        {
                            duplicateResolution = askQuestion(mat, out applyToAll, out updateItems, out notify);
                            alreadyAsked = true;
                        }

                        if (duplicateResolution == DuplicateResolutionAnswer.Replace)
                        {
                            result = OpenCmpMat(out index, null, mat.Code);
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.Clone)
                        {
                            result = AddCmpMat(out index, mat.Code);
                            if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                // The DuplicateException carried in the result supplies a
                                // replacement code, and the add is retried once with it. A second
                                // Duplicate failure is not retried here; it leaves result set, so
                                // the item counts as a failure.
                                string newCode = ((DuplicateException)result._exception).AlternativeCode;      // if this was a duplicate error, create the code they provided to paste into
                                result = AddCmpMat(out index, newCode);
                                if (result == null)
                                {
                                    // Only after the retried add succeeds is the pasted document's
                                    // own code changed to the new code. SetFromView below then
                                    // copies it onto the context without hitting the original code
                                    // again.
                                    this.PL.SetMaterialComponentCode(mat, newCode);
                                }
                            }
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.AbortProcess)
                        {
                            // Cancel stops the loop without counting a failure. Components pasted
                            // before it stay in place and the method returns true.
                            break;
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // An Ignore, with or without apply-to-all, skips this component and
                            // goes on to the next.
                            continue;
                        }
                    }
                    else
                    {
                        result = AddCmpMat(out index, mat.Code);
                        addedHere = true;
                    }

                    // The step fails when any branch returned an error, or when no context index
                    // came back. Edit and Save both leave index at -1 when they fail.
                    bool failo = (result != null || index == -1);

                    if (failo == false)
                    {
                        CmpMat_Context cmpContext = GetCmpMat(index);
                        ContextResult[] results = cmpContext.SetFromView(new CmpMatDocView(mat), true);
                        failo = ContextResult.AnyFailed(results);

                        // Cost changes on a newly added component are always saved, with no
                        // notification and without keeping unit prices. Changes to an existing
                        // component are saved only if the user was asked, using their answer and
                        // callback.
                        if (failo == false && cmpContext.HasCostChanges() == true)
                        {
                            if (addedHere == true)
                            {
                                cmpContext.HandleCostChanges(true, null, false);
                            }
                            else if (alreadyAsked == true)
                            {
                                cmpContext.HandleCostChanges(true, notify, updateItems);
                            }
                            else
                            {
                                // An existing component whose costs would change, with no answer
                                // on record, can't be applied. This happens when askQuestion is
                                // null. It is treated as a failure so the whole group is rolled
                                // back.
                                failo = true; // Failure
                            }
                        }
                        // The context was opened only to apply the pasted values, so it is closed
                        // before the next item. This also applies when SetFromView failed.
                        Close(ref index);
                    }

                    if (failo)
                    {
                        failCount++;
                        // The first failure stops the paste, so failCount is never more than 1.
                        break;
                    }
                } while (containerDoc.Components.MaterialComponents.GetNext(tMat) == true);
            }

            // The group is closed before any rollback. Undo then reverts every add and edit made
            // by this paste as one step, not just the failing item.
            UndoGroupEnd();
            if (failCount > 0)
                _undoList.Undo();
            return failCount == 0;
        }


		/// <summary>
		/// Asks if Material Component is Needed by any items inside the Price List
		/// </summary>
		/// <param name="cmp">Component's within CodeSet</param>
		/// <returns>true if some item uses the specified material component</returns>
		public bool DoAnyItemsUseMatCmp(string cmp)
		{
			// The check runs against the complete item list of the price list.
			return _plDocView._pl.DoAnyItemsUseMaterialComponent(cmp, _plDocView._pl.GetCompleteItemList());
		}


        #endregion

        #region Labor Component Functions

		/// <summary>
		/// Attempts to open a Labor Component Editor
		/// </summary>
		/// <param name="contextIndex">contextIndex retrieved from an earlier call, or -1 if there was general failure</param>
		/// <param name="progInfo">Cross thread ProgressMonitor.BeginSteps(stepID,maxProgress) on completion of loading labor components to report on
		/// to report progress for multi-loaded environment or null if no report is required for this editor's context</param>
		/// <param name="cmp">Labor Component Code to load, or if null load all labor component editors into the editor</param>
		/// <returns>ContextResult describing any error</returns>
		public ContextResult OpenCmpLab(out int contextIndex, BaseContext.ProgressInfo progInfo, string cmp)
		{
			contextIndex = -1;
			ContextResult result = null;
			bool loaded;
            LaborComponentDoc newPlComponent;
			// A null code opens the first labor component, and its context stands for all the
			// components, as its sibling count shows. A code that is given opens only that one.
			if (cmp == null)
			{
				loaded = this.PL.PLDoc.Components.LaborComponents.GetFirst(out newPlComponent);
			}
			else
			{
				loaded = this.PL.GetLaborComponent(cmp, out newPlComponent);
				if (loaded == false)
				{
					// Only a missing named code is reported as an error. An empty list with a null
					// code returns null, leaving contextIndex at -1.
					result = new ContextResult(
						ContextResult.Severity.Error,
						ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.CmpLab, false) + " '" + cmp + "' cannot be found.");
				}
			}
			if (loaded)
			{
				contextIndex = Add(new CmpLab_Context(PL, new CmpLabDocView(newPlComponent), _contextPL, _undoList));
				// Progress is reported only when loading all components, with a maximum equal to
				// the number of sibling components.
				if (contextIndex != -1 && cmp == null && progInfo != null)
				{
					progInfo(0, _contexts[contextIndex].GetSiblingCount());
				}
			}

			return result;
		}


        /// <summary>
        /// Add a new Labor Component
        /// </summary>
        /// <param name="contextIndex">contextIndex of the new component otherwise -1 if the function failed</param>
        /// <param name="cmp">Unique code for newly added component</param>
        /// <returns>error reason if failure otherwise null if successful</returns>
        public ContextResult AddCmpLab(out int contextIndex, string cmp)
        {
            contextIndex = -1;
            ContextResult result = null;
            LaborComponentDoc newPlComponent = new LaborComponentDoc();
            // The undo snapshot is taken before the add. Failed discards it if the code is a
            // duplicate.
            _undoList.Before(_contextPL.GetDataPath());
            newPlComponent.SetRawCode(cmp);
            CmpLabDocView newView = new CmpLabDocView(newPlComponent);

            try
            {
                this.PL.AddLaborComponent(newView.GetDoc<LaborComponentDoc>());
                _undoList.After(new CmpLabDocView(newView, false));
                // The context opens only on success. On a duplicate, contextIndex stays -1 and the
                // result holds the DuplicateException for the paste retry.
                contextIndex = Add(new CmpLab_Context(this.PL, newView, _contextPL, _undoList));
            }
            catch (DuplicateException e)
            {
                _undoList.Failed();
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    Res.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.CmpLab, false), cmp),
                    e);
            }

            return result;
        }

        /// <summary>
        /// Duplicates the specified Labor component into a new Labor component
        /// </summary>
        /// <param name="cmp">Labor component code to duplicate</param>
        /// <param name="newCmp">New labor component code of the duplicated component</param>
        /// <returns>ContextResult describing any error</returns>
        public ContextResult DuplicateCmpLab(string cmp, out string newCmp)
        {
            ContextResult result = null;
            // newCmp stays empty if the source labor component is not found.
            newCmp = "";

            LaborComponentDoc lab;
            if (_plDocView._pl.GetLaborComponent(cmp, out lab) == true)
            {
                _undoList.Before(_contextPL.GetDataPath());
                // The duplicate receives a code chosen by the price list, returned to the caller.
                LaborComponentDoc newDoc = _plDocView._pl.DuplicateLaborComponent(lab);
                newCmp = newDoc.Code;
                _undoList.After(new CmpLabDocView(newDoc));
            }
            else
            {
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.NotFound,
                    "Cannot duplicate the specified labor component because it could not be found in the price list",
                    new Exception("Cannot duplicate the specified labor component because it could not be found in the price list"));
            }

            return result;
        }

        /// <summary>
        /// Gets a context associated with a Labor component
        /// </summary>
        /// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
        /// PL_Data.OpenCmpLab, or PL_Data.AddCmpLab</param>
        /// <returns>The context or null if the requested context is not opened</returns>
        public CmpLab_Context GetCmpLab(int context)
        {
            // Returns null for an index that is not open. A context of another type throws
            // InvalidCastException on the cast.
            if (_contexts.ContainsKey(context))
                return (CmpLab_Context)_contexts[context];
            else
                return null;
        }


        /// <summary>
        /// Deletes Labor Component(s) by looking through all component codes within all tables within 
        /// this Price List or if it is not specified, all codes are deleted.
		/// </summary>
		/// <param name="notifyFunc">Prototype Delegate function for cost changing progress  if any of the components are to be deleted are used in any estimate(s) , or null to ingore any notification</param>
		/// <param name="cmpCodes">List of Codes to delete</param>
		/// <param name="keepItemUnitPrices">Flag indicating to keep unit prices, when cost components are used and are removed </param>
		/// <returns>true if deleted, false if not deleted (no matching components found)</returns>
		public bool DeleteCmpLab(PriceList.ComponentModifyProgressNotify notifyFunc, List<string> cmpCodes, bool keepItemUnitPrices)
		{
			// Full price-list views are taken before and after, because the removal can update
			// items that use these components.
			PlDocView fullPlView = new PlDocView(_plDocView, true);
			_undoList.Before(_contextPL.GetDataPath(), fullPlView);
			_plDocView._pl.RemoveLaborComponents(notifyFunc, cmpCodes, keepItemUnitPrices);
			PlDocView fullPlView2 = new PlDocView(_plDocView, true);
			_undoList.After(fullPlView2);
			// Always true, whether or not anything matched.
			return true;
		}


		/// <summary>
		/// For cleanup only, checks to see if any cost within the specified context has 
		/// been modified, if so will update all generated items if save is true and
		/// any generated QE will have to be regenerated.
		/// If save is false any modification will be undone
		/// </summary>
		/// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
		/// PL_Data.OpenCmpLab, or PL_Data.AddCmpLab</param>
		/// <param name="notifyFunc">Prototype Delegate function for cost changing progress  if cost changes are found and to be saved and are used in an estimate, or null to ingore any notification</param>
		/// <param name="keepItemUnitPrices">Flag indicating to keep unit prices, when cost components are used and are removed </param>
		/// <returns>ContextResult describing any error</returns>
		public ContextResult CloseCmpLab(int context, PriceList.ComponentModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
		{
			// Always saves. A context that is not open gives null and throws
			// NullReferenceException.
			return this.GetCmpLab(context).HandleCostChanges(true, notifyFunc, keepItemUnitPrices);
		}


        /// <summary>
        /// Paste Labor Component(s) from a container into the price list.
        /// This method will add number of Labor Components to the price list. 
        /// If a specified component already exists in the pricelist and they are different 
        /// it will ask the user what to do with that component.  If all components are found and
        /// are not different then all will be copies will be canceled.
        /// </summary>
        /// <param name="containerDoc">Transfer Doc Containing Components To Copy</param>
        /// <param name="askQuestion">Function to call for asking user what to do when a component is to be pasted in that already exists in the PL, or null if any asking is to be avoided</param>
        /// <returns>Success if all components were paste</returns>
        public bool PasteCmpLab(TransferContainerDoc containerDoc, AskPasteQuestionCmp askQuestion)
        {
            // A currency mismatch rejects the paste before any undo group starts.
            if (CurrencyDoc.IsValidForPaste(containerDoc.Currency, this._plDocView._pl.PLDoc.PLInfo.Currency) == false)
            {
                return false;
            }

            int failCount = 0;

            // The whole paste is one undo group, so a failure can be rolled back in one step.
            UndoGroupBegin();
            TransferComponentDoc tComp = new TransferLaborComponentDoc();
            if (containerDoc.Components.LaborComponents.GetFirst(tComp) == true)
            {
                bool alreadyAsked = false;
                bool applyToAll = false;
                bool updateItems = false;
                PriceList.ComponentModifyProgressNotify notify = null;
                DuplicateResolutionAnswer duplicateResolution = DuplicateResolutionAnswer.UseOriginal;

                do
                {
                    bool addedHere = false;
                    int index = -1;
                    ContextResult result = null;
                    LaborComponentDoc comp = new LaborComponentDoc();
                    tComp.Fill(comp);
                    LaborComponentDoc fileComp;
                    if (_plDocView._pl.GetLaborComponent(comp.Code, out fileComp) == true)
                    {
                        // record already exists
                        if (comp.IsDifferent(fileComp) == false) // skip if not different from existing doc
                            continue;

                        // After "apply to all", the first answer, update flag and callback are
                        // reused without asking again.
                        if (applyToAll == false && askQuestion != null)
                        {
                            duplicateResolution = askQuestion(comp, out applyToAll, out updateItems, out notify);
                            alreadyAsked = true;
                        }

                        if (duplicateResolution == DuplicateResolutionAnswer.Replace)
                        {
                            result = OpenCmpLab(out index, null, comp.Code);
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.Clone)
                        {
                            result = AddCmpLab(out index, comp.Code);
                            if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                // The DuplicateException supplies the replacement code. The add is
                                // retried once, and the pasted document is renamed only if that
                                // retry succeeds.
                                string newCode = ((DuplicateException)result._exception).AlternativeCode;      // if this was a duplicate error, create the code they provided to paste into
                                result = AddCmpLab(out index, newCode);
                                if (result == null)
                                {
                                    this.PL.SetLaborComponentCode(comp, newCode);
                                }
                            }
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.AbortProcess)
                        {
                            break;
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // An Ignore, with or without apply-to-all, moves on to the next
                            // component.
                            continue;
                        }
                    }
                    else
                    {
                        result = AddCmpLab(out index, comp.Code);
                        addedHere = true;
                    }

                    // Failure is either an error result or a missing context index.
                    bool failo = (result != null || index == -1);

                    if (failo == false)
                    {
                        CmpLab_Context cmpContext = GetCmpLab(index);
                        ContextResult[] results = cmpContext.SetFromView(new CmpLabDocView(comp), true);
                        failo = ContextResult.AnyFailed(results);

                        // New components save cost changes silently. Existing ones need a recorded
                        // answer, otherwise the step fails and the group is undone.
                        if (failo == false && cmpContext.HasCostChanges() == true)
                        {
                            if (addedHere == true)
                            {
                                cmpContext.HandleCostChanges(true, null, false);
                            }
                            else if (alreadyAsked == true)
                            {
                                cmpContext.HandleCostChanges(true, notify, updateItems);
                            }
                            else
                            {
                                failo = true; // Failure
                            }
                        }
                        // The context is closed after applying values, whether or not they
                        // succeeded.
                        Close(ref index);
                    }

                    if (failo)
                    {
                        failCount++;
                        break;
                    }
                } while (containerDoc.Components.LaborComponents.GetNext(tComp) == true);
            }

            // The group is closed first, so Undo reverts the entire paste as one step.
            UndoGroupEnd();
            if (failCount > 0)
                _undoList.Undo();
            return failCount == 0;
        }


        /// <summary>
        /// Asks if Labor Component is Needed by any items inside the Price List
        /// </summary>
        /// <param name="cmp">Component's within CodeSet</param>
        /// <returns>true if some item uses the specified labor component</returns>
        public bool DoAnyItemsUseLabCmp(string cmp)
        {
            return _plDocView._pl.DoAnyItemsUseLaborComponent(cmp, _plDocView._pl.GetCompleteItemList());
        }

        #endregion

        #region Equipment Component Functions

		/// <summary>
		/// Opens an Equipment Component Editor
		/// </summary>
		/// <param name="contextIndex">contextIndex retrieved from an earlier call, or -1 if there was general failure</param>
		/// <param name="progInfo">Cross thread ProgressMonitor.BeginSteps(stepID,maxProgress) on completion of loading equipment components to report on
		/// to report progress for multi-loaded environment or null if no report is required for this editor's context</param>
		/// <param name="cmp">Equipment Component Code to load, or if null load all equipment component editors into the editor</param>
		/// <returns>ContextResult describing any error</returns>
		public ContextResult OpenCmpEqu(out int contextIndex, BaseContext.ProgressInfo progInfo, string cmp)
		{
			contextIndex = -1;
			ContextResult result = null;
			bool loaded;
            EquipmentComponentDoc newPlComponent;
			// A null code opens the first equipment component as the context for all of them. A
			// given code opens just that one.
			if (cmp == null)
			{
				loaded = this.PL.PLDoc.Components.EquipmentComponents.GetFirst(out newPlComponent);
			}
			else
			{
				loaded = this.PL.GetEquipmentComponent(cmp, out newPlComponent);
				if (loaded == false)
				{
					// Only a missing named code is an error. An empty list with a null code
					// returns null, with contextIndex still -1.
					result = new ContextResult(
						ContextResult.Severity.Error,
						ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.CmpEqu, false) + " '" + cmp + "' cannot be found.");
				}
			}
			if (loaded)
			{
				contextIndex = Add(new CmpEqu_Context(PL, new CmpEquDocView(newPlComponent), _contextPL, _undoList));
				// Progress is reported only for the load-all case, with the number of sibling
				// contexts as its maximum.
				if (contextIndex != -1 && cmp == null && progInfo != null)
				{
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
				}
			}

			return result;
		}


        /// <summary>
        /// Add a new Equipment Component
        /// </summary>
        /// <param name="contextIndex">contextIndex of the new component otherwise -1 if the function failed</param>
        /// <param name="cmp">Unique code for newly added component</param>
        /// <returns>error reason if failure otherwise null if successful</returns>
        public ContextResult AddCmpEqu(out int contextIndex, string cmp)
        {
            contextIndex = -1;
            ContextResult result = null;
            EquipmentComponentDoc newPlComponent = new EquipmentComponentDoc();
            // The snapshot is taken before the add and discarded by Failed on a duplicate code.
            _undoList.Before(_contextPL.GetDataPath());
            newPlComponent.SetRawCode(cmp);
            CmpEquDocView newView = new CmpEquDocView(newPlComponent);

            try
            {
                this.PL.AddEquipmentComponent(newView.GetDoc<EquipmentComponentDoc>());
                _undoList.After(new CmpEquDocView(newView, false));
                // Opened only on success. A duplicate leaves -1 and passes on the
                // DuplicateException whose AlternativeCode the paste retry uses.
                contextIndex = Add(new CmpEqu_Context(this.PL, newView, _contextPL, _undoList));
            }
            catch (DuplicateException e)
            {
                _undoList.Failed();
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    Res.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.CmpEqu, false), cmp),
                    e);
            }

            return result;
        }

        /// <summary>
        /// Duplicates the specified Equipment component into a new Equipment component
        /// </summary>
        /// <param name="cmp">Equipment component code to duplicate</param>
        /// <param name="newCmp">New Equipment component code of the duplicated component</param>
        /// <returns>ContextResult describing any error</returns>
        public ContextResult DuplicateCmpEqu(string cmp, out string newCmp)
        {
            ContextResult result = null;
            newCmp = "";

            EquipmentComponentDoc equ;
            if (_plDocView._pl.GetEquipmentComponent(cmp, out equ) == true)
            {
                _undoList.Before(_contextPL.GetDataPath());
                // The copy's code is chosen by the price list and returned through newCmp.
                EquipmentComponentDoc newDoc = _plDocView._pl.DuplicateEquipmentComponent(equ);
                newCmp = newDoc.Code;
                _undoList.After(new CmpEquDocView(newDoc));
            }
            else
            {
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.NotFound,
                    "Cannot duplicate the specified equipment component because it could not be found in the price list",
                    new Exception("Cannot duplicate the specified equipment component because it could not be found in the price list"));
            }

            return result;
        }

        /// <summary>
        /// Gets a context associated with a Equipment component
        /// </summary>
        /// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
        /// PL_Data.OpenCmpEqu, or PL_Data.AddCmpEqu</param>
        /// <returns>The context or null if the requested context is not opened</returns>
        public CmpEqu_Context GetCmpEqu(int context)
        {
            // Null for an index that is not open. The wrong context type throws
            // InvalidCastException.
            if (_contexts.ContainsKey(context))
                return (CmpEqu_Context)_contexts[context];
            else
                return null;
        }


		/// <summary>
		/// Deletes Equipment Component(s) by looking through all component codes that are within the specified CodeSet(s) or if neither
		/// CodeSet is specified, all codes are deleted.
		/// </summary>
		/// <param name="notifyFunc">Prototype Delegate function for cost changing progress  if any of the components are to be deleted are used in any estimate(s) , or null to ingore any notification</param>
		/// <param name="cmpCodes">List of Codes to delete</param>
		/// <param name="keepItemUnitPrices">Flag indicating to keep unit prices, when cost components are used and are removed </param>
		/// <returns>true if delete, false if no matching components was found </returns>
		public bool DeleteCmpEqu(PriceList.ComponentModifyProgressNotify notifyFunc, List<string> cmpCodes, bool keepItemUnitPrices)
		{
			// Full price-list snapshots surround the removal, since items using these components
			// can change.
			PlDocView fullPlView = new PlDocView(_plDocView, true);
			_undoList.Before(_contextPL.GetDataPath(), fullPlView);
			_plDocView._pl.RemoveEquipmentComponents(notifyFunc, cmpCodes, keepItemUnitPrices);
			PlDocView fullPlView2 = new PlDocView(_plDocView, true);
			_undoList.After(fullPlView2);
			// Always true, even when no code matched.
			return true;
		}


		/// <summary>
		/// For cleanup only, checks to see if any cost within the specified context has 
		/// been modified, if so will update all generated items if save is true and
		/// any generated QE will have to be regenerated.
		/// If save is false any modification will be undone
		/// </summary>
		/// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
		/// PL_Data.OpenCmpEqu, or PL_Data.AddCmpEqu</param>
		/// <param name="notifyFunc">Prototype Delegate function for cost changing progress  if cost changes are found and to be saved and are used in an estimate, or null to ingore any notification</param>
		/// <param name="keepItemUnitPrices">Flag indicating to keep unit prices, when cost components are used and are removed </param>
		/// <returns>ContextResult describing any error</returns>
		public ContextResult CloseCmpEqu(int context, PriceList.ComponentModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
		{
			// Always saves. An index that is not open gives null and throws
			// NullReferenceException.
			return this.GetCmpEqu(context).HandleCostChanges(true, notifyFunc, keepItemUnitPrices);
		}

        /// <summary>
        /// Paste Equipment Component(s) from a container into the price list.
        /// This method will add number of Equipment Components to the price list. 
        /// If a specified component already exists in the pricelist and they are different 
        /// it will ask the user what to do with that component.  If all components are found and
        /// are not different then all will be copies will be canceled.
        /// </summary>
        /// <param name="containerDoc">Transfer Doc Containing Components To Copy</param>
        /// <param name="askQuestion">Function to call for asking user what to do when a component is to be pasted in that already exists in the PL, or null if any asking is to be avoided</param>
        /// <returns>Success if all components were paste</returns>
        public bool PasteCmpEqu(TransferContainerDoc containerDoc, AskPasteQuestionCmp askQuestion)
        {
            // A currency mismatch rejects the paste before any change or undo group.
            if (CurrencyDoc.IsValidForPaste(containerDoc.Currency, this._plDocView._pl.PLDoc.PLInfo.Currency) == false)
            {
                return false;
            }

            int failCount = 0;

            UndoGroupBegin();
            TransferComponentDoc tComp = new TransferEquipmentComponentDoc();
            if (containerDoc.Components.EquipmentComponents.GetFirst(tComp) == true)
            {
                bool alreadyAsked = false;
                bool applyToAll = false;
                bool updateItems = false;
                PriceList.ComponentModifyProgressNotify notify = null;
                DuplicateResolutionAnswer duplicateResolution = DuplicateResolutionAnswer.UseOriginal;

                do
                {
                    bool addedHere = false;
                    int index = -1;
                    ContextResult result = null;
                    EquipmentComponentDoc comp = new EquipmentComponentDoc();
                    tComp.Fill(comp);
                    EquipmentComponentDoc fileComp;
                    if (_plDocView._pl.GetEquipmentComponent(comp.Code, out fileComp) == true)
                    {
                        // record already exists
                        if (comp.IsDifferent(fileComp) == false) // skip if not different from existing doc
                            continue;

                        // The first "apply to all" answer is reused for every later conflict.
                        if (applyToAll == false && askQuestion != null)
                        {
                            duplicateResolution = askQuestion(comp, out applyToAll, out updateItems, out notify);
                            alreadyAsked = true;
                        }

                        if (duplicateResolution == DuplicateResolutionAnswer.Replace)
                        {
                            result = OpenCmpEqu(out index, null, comp.Code);
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.Clone)
                        {
                            result = AddCmpEqu(out index, comp.Code);
                            if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                // The replacement code from the DuplicateException is tried once.
                                // The pasted document takes it only if that add succeeds.
                                string newCode = ((DuplicateException)result._exception).AlternativeCode;      // if this was a duplicate error, create the code they provided to paste into
                                result = AddCmpEqu(out index, newCode);
                                if (result == null)
                                {
                                    this.PL.SetEquipmentComponentCode(comp, newCode);
                                }
                            }
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.AbortProcess)
                        {
                            break;
                        }
                        else if (duplicateResolution == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // An Ignore, with or without apply-to-all, goes on to the next
                            // component.
                            continue;
                        }
                    }
                    else
                    {
                        result = AddCmpEqu(out index, comp.Code);
                        addedHere = true;
                    }

                    bool failo = (result != null || index == -1);

                    if (failo == false)
                    {
                        CmpEqu_Context cmpContext = GetCmpEqu(index);
                        ContextResult[] results = cmpContext.SetFromView(new CmpEquDocView(comp), true);
                        failo = ContextResult.AnyFailed(results);

                        // New components save cost changes without notification. Existing ones
                        // need a recorded answer, otherwise the paste fails and is undone.
                        if (failo == false && cmpContext.HasCostChanges() == true)
                        {
                            if (addedHere == true)
                            {
                                cmpContext.HandleCostChanges(true, null, false);
                            }
                            else if (alreadyAsked == true)
                            {
                                cmpContext.HandleCostChanges(true, notify, updateItems);
                            }
                            else
                            {
                                failo = true; // Failure
                            }
                        }
                        Close(ref index);
                    }

                    if (failo)
                    {
                        failCount++;
                        break;
                    }
                } while (containerDoc.Components.EquipmentComponents.GetNext(tComp) == true);
            }

            // Closing the group before Undo makes the rollback cover every change made by this
            // paste.
            UndoGroupEnd();
            if (failCount > 0)
                _undoList.Undo();
            return failCount == 0;
        }


        /// <summary>
        /// Asks if Equipment Component is Needed by any items within the Price List
        /// </summary>
        /// <param name="cmp">Component's codes</param>
        /// <returns>true if some item uses the specified equipment component</returns>
        public bool DoAnyItemsUseEquCmp(string cmp)
        {
            return _plDocView._pl.DoAnyItemsUseEquipmentComponent(cmp, _plDocView._pl.GetCompleteItemList());
        }

        #endregion

        #region Labor Minimums Functions

        /// <summary>
        /// Add a new labor minimum group into the Price List
        /// </summary>
        /// <param name="contextIndex">Returns contextIndex of the new labor minimum
        /// that will be used  in Editor_LaborMinimums function calls or -1 if the function failed</param>
        /// <param name="lab">New code for this labor minimum group code</param>
        /// <returns>ContextResult ErrorMessage describing any error</returns>
        [CanBeNull]
        public ContextResult AddLbrMin(out int contextIndex, [NotNull] string lab)
        {
            contextIndex = -1;
            ContextResult result = null;
            PlMinimumDoc newPlMin = new PlMinimumDoc();
            _undoList.Before(_contextPL.GetDataPath());
            try
            {
                string code;
                string group;
                // The key is split into a code and a group part, both stored on the new minimum
                // through the price list.
                Core.Data.Item.ExtractCodePieces(lab, out code, out group);
                this.PL.SetLaborMinGroupCode(newPlMin, code, group);

                LabMinDocView newView = new LabMinDocView(newPlMin);
                // The ID comes from the minimums collection before Add, so each group gets an
                // unused ID.
                newPlMin.ID = this.PL.PLDoc.Minimums.GetNextAvailableID();
                this.PL.PLDoc.Minimums.Add(newPlMin);
                _undoList.After(new LabMinDocView(newView, false));
                // Opened only when the code setting and the add succeed. A DuplicateException
                // leaves contextIndex at -1 and carries AlternativeCode for the paste retry.
                contextIndex = Add(new LabMin_Context(this.PL, newView, _contextPL, _undoList));
            }
            catch (DuplicateException e)
            {
                _undoList.Failed();
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.Duplicate,
                    Res.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.LabMinGrp, false), lab),
                    e);
            }

            return result;
        }

        /// <summary>
        /// Duplicates the specified Labor Minimum Group into a new Labor Minimume Group
        /// </summary>
        /// <param name="lab">Labor Minimum code to duplicate</param>
        /// <param name="newLab">New Labor Minimum code of the duplicated component</param>
        /// <returns>ContextResult describing any error</returns>
        [CanBeNull]
        public ContextResult DuplicateLbrMin([NotNull] string lab, [CanBeNull] out string newLab)
        {
            ContextResult result = null;
            newLab = "";

            PlMinimumDoc plMin;
            if (_plDocView._pl.PLDoc.Minimums.Get(lab, out plMin) == true)
            {
                _undoList.Before(_contextPL.GetDataPath());
                // DuplicateLaborMinimumGroup produces the copy, and this method adds it to the
                // collection.
                PlMinimumDoc newDoc = _plDocView._pl.DuplicateLaborMinimumGroup(plMin);
                this.PL.PLDoc.Minimums.Add(newDoc);
                // The copy is identified by its key, not by its code alone.
                newLab = newDoc.GetKey();
                _undoList.After(new LabMinDocView(newDoc));
            }
            else
            {
                result = new ContextResult(
                    ContextResult.Severity.Error,
                    ContextResult.ErrorNumber.NotFound,
                    "Cannot duplicate the specified labor minimum group because it could not be found in the price list",
                    new Exception("Cannot duplicate the specified labor minimum group because it could not be found in the price list"));
            }

            return result;
        }

        /// <summary>
        /// Get Labor Minimum
        /// </summary>
        /// <param name="context">Context retreived from PL_Data.LoadPriceListEditor,
        /// PL_Data.OpenLbrMin, or PL_Data.AddLbrMin</param>
        /// <returns>The context or null if the requested context did not load</returns>
        [CanBeNull]
        public LabMin_Context GetLbrMin(int context)
        {
            if (_contexts.ContainsKey(context))
                return (LabMin_Context)_contexts[context];
            else
                return null;
        }


        /// <summary>
        /// Open a labor minimum group for editing
        /// </summary>
        /// <param name="contextIndex">Returns contextIndex of list for Get_LbrMin</param>
        /// <param name="progInfo">Cross thread ProgressMonitor.BeginSteps(stepID,maxProgress) on completion of loading labor minimums to report on
        /// to report progress for multi-loaded environment or null to ignore progress reporting.  Only Necessary if lab is specified</param>
        /// <param name="lab">If specified only Load the specified Labor Minimum else load all Labor Minimums</param>
        /// <returns>ContextResult describing any error</returns>
        [CanBeNull]
        public ContextResult OpenLbrMin(out int contextIndex, [CanBeNull] BaseContext.ProgressInfo progInfo, [CanBeNull] string lab)
        {
            contextIndex = -1;
            ContextResult result = null;
            bool found;
            PlMinimumDoc plMin;
            // A null key opens the first minimum as the context for the whole set. A given key
            // opens only that group.
            if (lab == null)
            {
                found = this.PL.PLDoc.Minimums.GetFirst(out plMin);
            }
            else
            {
                found = this.PL.PLDoc.Minimums.Get(lab, out plMin);
                if (found == false)
                {
                    result = new ContextResult(
                        ContextResult.Severity.Error,
                        ContextResult.ErrorNumber.NotFound,
                        BaseContext.GetDataTypeDisplayText(PLDataType.LabMinGrp, false) + " '" + lab + "' cannot be found.");
                }
            }
            if (found)
            {
                contextIndex = Add(new LabMin_Context(PL, new LabMinDocView(plMin), _contextPL, _undoList));
                // Progress is reported only for the load-all case.
                if (contextIndex != -1 && lab == null && progInfo != null)
                {
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
                }
            }

            return result;
        }


        /// <summary>
        /// Paste Labor Minimum(s) into Price List.
        /// This method will add a number of labor minimum groups to the price list.
        /// If a specified labor minimum already exists in the pricelist and they are different
        /// and the specified conlictResolutionFunc is not null, a function user
        /// what to do with that labor minimum.  
        /// If all labor minimums are found and are not different then all will be copies will be canceled.
        /// </summary>
        /// <param name="containerDoc">Transfer Doc Containing Labor Minimums To Copy</param>
        /// <param name="conflictResolutionFunc">Function to call for asking user what to do when a labor minimum is 
        /// to be pasted in that already exists in the PL, or null if any asking is to be avoided</param>
        /// <returns> Success if all labor minimums were paste </returns>
        public bool PasteLbrMin([NotNull] TransferContainerDoc containerDoc, [CanBeNull] ConflictResolutionFunc conflictResolutionFunc)
        {
            if (CurrencyDoc.IsValidForPaste(containerDoc.Currency, this._plDocView._pl.PLDoc.PLInfo.Currency) == false)
            {
                return false;
            }

            int failCount = 0;

            UndoGroupBegin();
            TransferMinimumDoc tMin;
            // An empty container skips the loop, and the call returns true.
            if (containerDoc.Minimums.GetFirst(out tMin) == true)
            {
                // Unlike component pastes, only the answer and the save-all flag are kept. No
                // cost-change handling follows for minimums.
                bool saveAll = false;
                DuplicateResolutionAnswer resolutionAnswer = DuplicateResolutionAnswer.UseOriginal;
                do
                {
                    int index = -1;
                    ContextResult result = null;
                    PlMinimumDoc newMin = new PlMinimumDoc();
                    tMin.FillPLLab(this.PL, newMin);

                    PlMinimumDoc fileMin;
                    // Existing minimums are matched by full key, and an identical one is skipped
                    // through the loop condition.
                    if (_plDocView._pl.PLDoc.Minimums.Get(newMin.GetKey(), out fileMin) == true)
                    {
                        // record already exists
                        if (newMin.IsDifferent(fileMin) == false) // skip if not different from existing doc
                            continue;

                        if (saveAll == false && conflictResolutionFunc != null)
                        {
                            // The conflict callback is shown the display name of the data type and
                            // the key. Once saveAll is set, later conflicts reuse the last answer.
                            resolutionAnswer = conflictResolutionFunc(
                                BaseContext.GetDataTypeDisplayText(PLDataType.LabMinGrp, false),
                                newMin.GetKey(),
                                out saveAll);
                        }

                        if (resolutionAnswer == DuplicateResolutionAnswer.Replace)
                        {
                            result = OpenLbrMin(out index, null, newMin.GetKey());
                        }
                        else if (resolutionAnswer == DuplicateResolutionAnswer.Clone)
                        {
                            result = AddLbrMin(out index, newMin.GetKey());
                            if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                            {
                                // The retry uses the code from the DuplicateException. On success
                                // the pasted minimum takes that code with an empty group.
                                string newCode = ((DuplicateException)result._exception).AlternativeCode;      // if this was a duplicate error, create the code they provided to paste into
                                result = AddLbrMin(out index, newCode);
                                if (result == null)
                                {
                                    this.PL.SetLaborMinGroupCode(newMin, newCode, "");
                                }
                            }
                        }
                        else if (resolutionAnswer == DuplicateResolutionAnswer.AbortProcess)
                        {
                            break;
                        }
                        else if (resolutionAnswer == DuplicateResolutionAnswer.UseOriginal)
                        {
                            // An Ignore, with or without save-all, skips to the next minimum.
                            continue;
                        }
                    }
                    else
                    {
                        result = AddLbrMin(out index, newMin.GetKey());
                    }

                    bool failo = (result != null || index == -1);
                    if (failo == false)
                    {
                        LabMin_Context labMinContext = GetLbrMin(index);
                        ContextResult[] results = labMinContext.SetFromView(new LabMinDocView(newMin));
                        failo = ContextResult.AnyFailed(results);
                        // The context is closed after the values are applied, even if SetFromView
                        // failed.
                        Close(ref index);
                    }

                    if (failo)
                    {
                        failCount++;
                        break;
                    }
                } while (containerDoc.Minimums.GetNext(ref tMin));
            }

            // The group is closed before Undo, so one failure reverts all minimums pasted in this
            // call.
            UndoGroupEnd();
            if (failCount > 0)
                _undoList.Undo();
            return failCount == 0;
        }

        #endregion
    }
}
