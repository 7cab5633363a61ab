/*
 * Builds the choice lists that the price-list editor shows for sales tax items, exceptions, tax
 * and O&P order, tax job type, tax type, coverage and units. Each Get...Choices method fills a
 * display array and a private value array at the same positions, so the matching Lookup...Index
 * and Lookup...Values methods only answer correctly after that Get method has run. The class also
 * keeps a table of open contexts keyed by small integers: Add puts a context in the lowest free
 * key and makes it current, OpenNext swaps a context for its next sibling, and Close removes a
 * context unless it has pending cost or rate changes. The burden tax, jurisdiction and sales tax
 * item list sections open, add, duplicate, copy and paste documents, wrapping each change in the
 * undo list's Before and After calls or in an undo group so that a failure can be rolled back.
 */
namespace Ixrerio.Busi.PLData
{
    using Ixrerio.Data;
    using Core.Sys;
    using Core.Interface.ITables;
    using Core.Data;
    using Ixrerio.Busi.PL;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Data.ProjPLShared;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System;
    using Ixrerio.Busi.Transfer;
    using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

    public partial class PL_Data2 : IDisposable
    {
        /// <summary>
        /// Searches the sales tax item list values one by one using ordinal, case-sensitive string
        /// equality and returns the first match. If nothing matches, index is -1 and the result is
        /// false. Reading .Length means _salesTaxItemListVals must exist before this is called.
        /// </summary>
        public bool LookupSTaxItemListIndex(string name, out int index)
        {
            index = -1;
            for(int i = 0; i < _salesTaxItemListVals.Length; i++)
            {
                if (name == _salesTaxItemListVals[i])
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works in the opposite direction to LookupSTaxItemListIndex. An index out of range, such
        /// as -1 or Length, returns false and leaves name as an empty string.
        /// </summary>
        public bool LookupSTaxItemListValues(int index, out string name)
        {
            name = "";
            if (0 <= index && index < _salesTaxItemListVals.Length)
            {
                name = _salesTaxItemListVals[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the display text into the caller's array and the value into _exceptionItemVals at
        /// the same position, then advances iter. The caller must size both arrays before calling
        /// this.
        /// </summary>
        private void AddExceptionItemListChoice(string choice, string retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            _exceptionItemVals[iter] = retVal;
            ++iter;
        }

        /// <summary>
        /// Walks the exception item siblings and returns their names as display choices. It also
        /// rebuilds _exceptionItemVals so that each name sits at the same index as in the display
        /// array. If no item can be opened, it returns null and leaves _exceptionItemVals
        /// unchanged.
        /// </summary>
        public string[] GetExceptionItemListChoices()
        {
            string[] exceptionChoices = null;
            int iter = 0;
            int exceptionContextIdx;
            // The list is built only when this returns a null result together with a valid index.
            ContextResult result = OpenExceptionItem(out exceptionContextIdx, null, null);
            if (result == null && exceptionContextIdx != -1)
            {
                ExceptionItem_Context itemContext = GetExceptionItem(exceptionContextIdx);
                // The sibling count sizes both arrays up front, and the loop below writes one slot
                // for each sibling it visits.
                int choiceQty = itemContext.GetSiblingCount();
                exceptionChoices = new string[choiceQty];
                _exceptionItemVals = new string[choiceQty];
                // OpenNext closes the current context and opens the next sibling in its place,
                // updating exceptionContextIdx. The loop stops when OpenNext returns a result or
                // when no sibling is left, in which case the index becomes -1 after the previous
                // context was closed.
                for (; result == null && exceptionContextIdx != -1; result = OpenNext(ref exceptionContextIdx, null))
                {
                    itemContext = GetExceptionItem(exceptionContextIdx);
                    // The name is both the shown text and the stored value, so a stored name can
                    // be matched directly to its list position.
                    AddExceptionItemListChoice(itemContext.Name, itemContext.Name, exceptionChoices, ref iter);
                }
            }
            return exceptionChoices;
        }

        /// <summary>
        /// Finds a name in the list last built by GetExceptionItemListChoices. If a name appears
        /// more than once, the lowest position wins.
        /// </summary>
        public bool LookupExceptionItemListIndex(string name, out int index)
        {
            index = -1;
            for (int i = 0; i < _exceptionItemVals.Length; i++)
            {
                if (name == _exceptionItemVals[i])
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts a list position back into the exception item name. Out-of-range indexes return
        /// false with an empty name.
        /// </summary>
        public bool LookupExceptionItemListValues(int index, out string name)
        {
            name = "";
            if (0 <= index && index < _exceptionItemVals.Length)
            {
                name = _exceptionItemVals[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does the same job as AddExceptionItemListChoice, but stores values into _exceptionVals,
        /// which GetExceptionChoices sizes before calling it.
        /// </summary>
        private void AddExceptionChoice(string choice, string retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            _exceptionVals[iter] = retVal;
            ++iter;
        }

        /// <summary>
        /// Uses the same walk as GetExceptionItemListChoices, but over the exception contexts. The
        /// names are stored in _exceptionVals, and the method returns null when no exception can be
        /// opened.
        /// </summary>
        public string[] GetExceptionChoices()
        {
            string[] exceptionChoices = null;
            int iter = 0;
            int exceptionContextIdx;
            ContextResult result = OpenExceptions(out exceptionContextIdx, null, null);
            if (result == null && exceptionContextIdx != -1)
            {
                Exception_Context exceptionContext = GetExceptions(exceptionContextIdx);
                int choiceQty = exceptionContext.GetSiblingCount();
                exceptionChoices = new string[choiceQty];
                _exceptionVals = new string[choiceQty];
                // The loop ends when OpenNext returns a result or sets the index to -1.
                for (; result == null && exceptionContextIdx != -1; result = OpenNext(ref exceptionContextIdx, null)) 
                {
                    exceptionContext = GetExceptions(exceptionContextIdx);
                    AddExceptionChoice(exceptionContext.Name, exceptionContext.Name, exceptionChoices, ref iter);
                }
            }
            return exceptionChoices;
        }

        /// <summary>
        /// Searches the list built by GetExceptionChoices and returns the first exact match, or -1
        /// and false.
        /// </summary>
        public bool LookupExceptionIndex(string name, out int index)
        {
            index = -1;
            for (int i = 0; i < _exceptionVals.Length; i++)
            {
                if (name == _exceptionVals[i])
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts a position in the exception list back into its name, after checking bounds.
        /// </summary>
        public bool LookupExceptionValues(int index, out string name)
        {
            name = "";
            if (0 <= index && index < _exceptionVals.Length)
            {
                name = _exceptionVals[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the mapping in both directions. _taxOPVals maps a list position to its enum
        /// value, and _taxOPIndexVals, indexed by the enum's integer value, maps back to the
        /// position. For example, adding Neither first stores it at position 0 and sets
        /// _taxOPIndexVals[(int)Neither] to 0.
        /// </summary>
        private void AddDimTypeChoice(string choice, SalesTaxDoc.TaxOPType retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            _taxOPVals[iter] = retVal;
            _taxOPIndexVals[(int)retVal] = iter;
            ++iter;
        }

        /// <summary>
        /// Builds the list for the order in which tax and O&amp;P apply. The array size comes from
        /// NUM_TAX_OP_CHOICES, so the number of AddDimTypeChoice calls below must not exceed it.
        /// </summary>
        public string[] GetTaxOPChoices()
        {
            string[] choices = new string[NUM_TAX_OP_CHOICES];
            int iter;
            // Every index map slot is reset first, so a value that is not added looks up as -1.
            for (iter = 0; iter <= MAX_TAX_OP_ENUM_VAL; ++iter)
            {
                _taxOPIndexVals[iter] = -1;
            }

            iter = 0;
            // Neither is added first in both branches, so it always sits at list position 0.
            AddDimTypeChoice(RS.PLD_NEITHER, SalesTaxDoc.TaxOPType.Neither, choices, ref iter);
            // The same two values are offered under M&M or O&P wording, chosen by whether TaxMM
            // is available.
            if (Xm8State.IsAvailable(AvailableEnum.TaxMM))
            {
                AddDimTypeChoice(RS.PLD_TAX_MM, SalesTaxDoc.TaxOPType.TaxOnOP, choices, ref iter);
                AddDimTypeChoice(RS.PLD_MM_ON_TAX, SalesTaxDoc.TaxOPType.OPOnTax, choices, ref iter);
            }
            else
            {
                // As in the other branch, TaxOnOP takes position 1 and OPOnTax position 2, so a
                // stored value keeps the same list index whichever wording is shown.
                AddDimTypeChoice(RS.PLD_TAX_OP, SalesTaxDoc.TaxOPType.TaxOnOP, choices, ref iter);
                AddDimTypeChoice(RS.PLD_OP_TAX, SalesTaxDoc.TaxOPType.OPOnTax, choices, ref iter);
            }
            return choices;
        }

        /// <summary>
        /// Returns index -1 and false for any enum value that the last GetTaxOPChoices call did not
        /// add.
        /// </summary>
        public bool LookupTaxOPIndex(SalesTaxDoc.TaxOPType taxOP, out int index)
        {
            // The enum value is used directly as an array index, so a value outside 0..2 falls
            // outside _taxOPIndexVals.
            index = _taxOPIndexVals[(int)taxOP];
            return (index != -1);
        }

        /// <summary>
        /// Converts a list position back into a TaxOPType. For an out-of-range index, taxOP is
        /// CONTEXT_UNASSIGNED cast to the enum, so callers should test the return value and not the
        /// out value.
        /// </summary>
        public bool LookupTaxOPValues(int index, out SalesTaxDoc.TaxOPType taxOP)
        {
            taxOP = (SalesTaxDoc.TaxOPType)CONTEXT_UNASSIGNED;
            if (0 <= index && index < _taxOPVals.Length)
            {
                taxOP = _taxOPVals[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fills _taxJobTypeVals by position and _taxJobTypeIndexVals by the enum's integer value,
        /// the same two-way mapping that AddDimTypeChoice keeps for tax O&amp;P.
        /// </summary>
        private void AddTaxJobTypeChoice(string choice, Ixrerio.Data.ProjPLShared.SalesTaxDoc.TaxJobType retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            _taxJobTypeVals[iter] = retVal;
            _taxJobTypeIndexVals[(int)retVal] = iter;
            ++iter;
        }

        /// <summary>
        /// Builds the job type list in a fixed order, so the positions are Both at 0, Tax1 at 1 and
        /// Tax2 at 2.
        /// </summary>
        public string[] GetTaxJobTypeChoices()
        {
            string[] choices = new string[NUM_TAX_JOB_TYPE_CHOICES];
            int iter;
            // Resets the reverse map to -1 for enum values 0 through (int)Tax2, so
            // LookupTaxJobTypeIndex finds only the values added below.
            for (iter = 0; iter <= (int)SalesTaxDoc.TaxJobType.Tax2; ++iter)
            {
                _taxJobTypeIndexVals[iter] = -1;
            }

            iter = 0;
            AddTaxJobTypeChoice(RS.PLD_BOTH, SalesTaxDoc.TaxJobType.Both, choices, ref iter);
            AddTaxJobTypeChoice(RS.PLD_TAX1, SalesTaxDoc.TaxJobType.Tax1, choices, ref iter);
            AddTaxJobTypeChoice(RS.PLD_TAX2, SalesTaxDoc.TaxJobType.Tax2, choices, ref iter);
            return choices;
        }

        /// <summary>
        /// Indexes the reverse map directly by the enum's integer value, as LookupTaxOPIndex does.
        /// A result of -1 means the value was not added.
        /// </summary>
        public bool LookupTaxJobTypeIndex(SalesTaxDoc.TaxJobType taxJobType, out int index)
        {
            index = _taxJobTypeIndexVals[(int)taxJobType];
            return (index != -1);
        }

        /// <summary>
        /// For an out-of-range index this returns false and sets the out value to
        /// CONTEXT_UNASSIGNED cast to TaxJobType.
        /// </summary>
        public bool LookupTaxJobTypeValues(int index, out SalesTaxDoc.TaxJobType taxJobType)
        {
            taxJobType = (SalesTaxDoc.TaxJobType)CONTEXT_UNASSIGNED;
            if (0 <= index && index < _taxJobTypeVals.Length)
            {
                taxJobType = _taxJobTypeVals[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// _taxTypeVals holds an integer for each position, and LookupTaxTypeValues compares it
        /// against Default, Taxable and NonTax.
        /// </summary>
        private void AddTaxTypeChoice(string choice, int retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            _taxTypeVals[iter] = retVal;
            ++iter;
        }

        /// <summary>
        /// The array length comes from TaxTypeEnum.TotalQty, and the three entries are added as
        /// Default, Taxable and NonTaxable with the literal values 0, 1 and 2.
        /// </summary>
        public string[] GetTaxTypeChoices()
        {
            string[] choices = new string[(int)PL_Data2.TaxTypeEnum.TotalQty];
            int iter = 0;
            // DefaultPrefix is the text shown for the default entry, and it is also the first
            // choice in the coverage and unit lists.
            AddTaxTypeChoice(DefaultPrefix, 0, choices, ref iter);
            AddTaxTypeChoice(RS.PLD_TAXABLE, 1, choices, ref iter);
            AddTaxTypeChoice(RS.PLD_NON_TAXABLE, 2, choices, ref iter);
            return choices;
        }

        /// <summary>
        /// Turns the two flags into a list position without reading _taxTypeVals, so it always
        /// returns true, even before GetTaxTypeChoices has run. For example, isDefault false with
        /// isTaxable false gives index 2, and isDefault true gives 0 whatever isTaxable is.
        /// </summary>
        public bool LookupTaxTypeIndex(bool isDefault, bool isTaxable, out int index)
        {
            if (isDefault)
            {
                // This relies on the list order Default, Taxable, NonTax matching
                // TaxTypeEnum, with Default at 0. The other two indexes are hard-coded as 1
                // and 2.
                index = (int) TaxTypeEnum.Default;
                return true;
            }
            index = (isTaxable == true) ? 1 : 2;
            return true;
        }

        /// <summary>
        /// Starts from Default, with both flags true, and clears flags according to the stored
        /// value. For example, index 2 holds NonTax, so both flags come back false. An out-of-range
        /// index or an unknown stored value returns false with both flags still true.
        /// </summary>
        public bool LookupTaxTypeValues(int index, out bool isDefault, out bool isTaxable)
        {
            isDefault = true;
            isTaxable = true;
            if (0 <= index && index < _taxTypeVals.Length)
            {
                int iter = _taxTypeVals[index];
                switch (iter)
                {
                    case (int)TaxTypeEnum.Default:
                        break;
                    case (int)TaxTypeEnum.Taxable:
                        isDefault = false;
                        break;
                    case (int)TaxTypeEnum.NonTax:
                        isDefault = false;
                        isTaxable = false;
                        break;
                    default:
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// _coverageVals stores the CoverageEnum integer for each list position, in the order the
        /// entries are added.
        /// </summary>
        private void AddCoverageChoice(string choice, int retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            _coverageVals[iter] = retVal;
            ++iter;
        }
        /// <summary>
        /// Puts a Default entry first, followed by the descriptions of the Structural, Contents and
        /// OtherStructures base types, which map to CoverageEnum Base, OT and DT.
        /// </summary>
        public string[] GetUsageChoices()
        {
            string[] choices = new string[(int)PL_Data2.CoverageEnum.TotalQty];
            int iter = 0;
            AddCoverageChoice(DefaultPrefix, (int)PL_Data2.CoverageEnum.Default, choices, ref iter);
            AddCoverageChoice(Coverage.GetDescriptionFromType(CovBaseType.Structural), (int)PL_Data2.CoverageEnum.Base, choices, ref iter);
            AddCoverageChoice(Coverage.GetDescriptionFromType(CovBaseType.Contents), (int)PL_Data2.CoverageEnum.OT, choices, ref iter);
            AddCoverageChoice(Coverage.GetDescriptionFromType(CovBaseType.OtherStructures), (int)PL_Data2.CoverageEnum.DT, choices, ref iter);
            return choices;
        }

        /// <summary>
        /// Returns the CoverageEnum value itself as the index without reading _coverageVals. That
        /// value equals the list position only while the enum's values follow the add order in
        /// GetUsageChoices. Any base type other than the three listed returns false with index -1.
        /// </summary>
        public bool LookupCoverageIndex(bool isDefault, Ixrerio.Data.CovBaseType coverage, out int index)
        {
            index = -1;
            if (isDefault)
            {
                index = (int)PL_Data2.CoverageEnum.Default;
                return true;
            }
            switch (coverage)
            {
                case CovBaseType.Structural:
                    index = (int)PL_Data2.CoverageEnum.Base;
                    break;
                case CovBaseType.Contents:
                    index = (int)PL_Data2.CoverageEnum.OT;
                    break;
                case CovBaseType.OtherStructures:
                    index = (int)PL_Data2.CoverageEnum.DT;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a position back through _coverageVals. Index 0 holds Default, so isDefault stays
        /// true and coverage stays Structural. Index 2 holds OT and gives isDefault false with
        /// Contents. An out-of-range index or an unknown stored value returns false with those same
        /// default outputs.
        /// </summary>
        public bool LookupCoverageValue(int index, out bool isDefault, out Ixrerio.Data.CovBaseType coverage)
        {
            isDefault = true;
            coverage = CovBaseType.Structural;
            if(0 <= index && index < _coverageVals.Length)
            {
                int iter = _coverageVals[index];
                switch(iter)
                {
                    case (int)PL_Data2.CoverageEnum.Default:
                        break;
                    case (int)PL_Data2.CoverageEnum.Base:
                        isDefault = false;
                        coverage = CovBaseType.Structural;
                        break;
                    case (int)PL_Data2.CoverageEnum.OT:
                        isDefault = false;
                        coverage = CovBaseType.Contents;
                        break;
                    case (int)PL_Data2.CoverageEnum.DT:
                        isDefault = false;
                        coverage = CovBaseType.OtherStructures;
                        break;
                    default:
                        return false;
                }
                return true;
            }
            return false;
        }

        // Measurement types are read from the core lists every time they are needed,
        // which is simpler and more reliable than monitoring for database additions
        // and deletions
        private bool PopulateUnitsDataSet()
        {
            // Returns false when the core lists are unavailable. In that case _unitItems keeps its
            // previous contents and GetUnitChoices returns null.
            if (Xm8State.CoreTables.Lists == null)
                return false;

            _unitItems = Xm8State.CoreTables.Lists.GetSelectionItems(ListsType.Units);
            return true;
        }

        /// <summary>
        /// Writes the value into one of two separate arrays, chosen by containsDefault. This lets
        /// the with-default and no-default lists exist side by side, each served by its own pair of
        /// Lookup methods.
        /// </summary>
        private void AddUnitChoice(bool containsDefault, string choice, string retVal, string[] choices, ref int iter)
        {
            choices[iter] = choice;
            if (containsDefault == true)
            {
                _unitValsWithDefault[iter] = retVal;
            }
            else
            {
                _unitValsNoDefault[iter] = retVal;
            }
            ++iter;
        }

        /// <summary>
        /// Rebuilds the unit list from the core lists on every call and replaces only the value
        /// array for the chosen mode. With containsDefault, a Default entry comes first and every
        /// unit moves up one position. For example, two units with codes EA and SF give choices
        /// [DefaultPrefix, EA, SF] and values ["", EA, SF]. Without it, the choices are [EA, SF].
        /// </summary>
        public string[] GetUnitChoices(bool containsDefault, bool includeDescription)
        {
            if (PopulateUnitsDataSet() == false)
                return null;

            string[] choices;
            if (containsDefault)
            {
                _unitValsWithDefault = new string[_unitItems.Count + 1];
                choices = new string[_unitItems.Count + 1];
            }
            else
            {
                _unitValsNoDefault = new string[_unitItems.Count];
                choices = new string[_unitItems.Count];
            }

            int iter = 0;
            if (containsDefault == true)
            {
                AddUnitChoice(true, DefaultPrefix, "", choices, ref iter);
            }

            string choice;
            foreach (ListsSelectionItem item in _unitItems)
            {
                // The stored value is always the bare code, even when the shown text adds " - "
                // and the description, so unit lookups match on the code alone.
                if (includeDescription)
                    choice = item.Code + " - " + item.Desc;
                else
                    choice = item.Code;
                AddUnitChoice(containsDefault,
                              choice,
                              item.Code,
                              choices,
                              ref iter);
            }
            return choices;
        }

        /// <summary>
        /// When isDefault is true this returns 0 without searching. Otherwise the search starts at
        /// position 1, because position 0 is the Default entry.
        /// </summary>
        public bool LookupUnitIndex(bool isDefault, string unit, out int index)
        {
            index = -1;
            if (isDefault == true)
            {
                index = 0;
                return true;
            }
            // For this one-dimensional array GetLength(0) equals Length. The array must have been
            // built by a GetUnitChoices call with containsDefault true.
            int choicesLen = _unitValsWithDefault.GetLength(0);
            for (int i = 1; i < choicesLen; ++i)
            {
                if (unit == _unitValsWithDefault[i])
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Index 0 counts as Default without checking the array, so it returns true with isDefault
        /// true and an empty unit. A positive index below the array length returns the stored code
        /// with isDefault false. Any other index returns false.
        /// </summary>
        public bool LookupUnitValues(int index, out bool isDefault, out string unit)
        {
            isDefault = true;
            unit = "";
            if (index == 0)
            {
                return true;
            }
            else if(0 < index && index < _unitValsWithDefault.Length)
            {
                isDefault = false;
                unit = _unitValsWithDefault[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// This overload serves the list built without a Default entry, so the search starts at
        /// position 0.
        /// </summary>
        public bool LookupUnitIndex(string unit, out int index)
        {
            index = -1;

            int choicesLen = _unitValsNoDefault.GetLength(0);
            for (int i = 0; i < choicesLen; ++i)
            {
                if (unit == _unitValsNoDefault[i])
                {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts a position in the no-default unit list back into its code, after checking
        /// bounds.
        /// </summary>
        public bool LookupUnitValues(int index, out string unit)
        {
            unit = "";
            if (0 <= index && index < _unitValsNoDefault.Length)
            {
                unit = _unitValsNoDefault[index];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts every context currently held in the table, whether or not it is the current one.
        /// </summary>
        public int NumOpenContexts()
        {
            return _contexts.Count;
        }

        #region Business methods
        public ContextResult Open(out int contextIndex, PL_DataPath path)
        {
            contextIndex = -1;
            return null;
        }

        /// <summary>
        /// Reads the context at _currentContext, which Add sets and Close resets to -1. A current
        /// context must therefore be open when this is called.
        /// </summary>
        public PL_DataPath GetDataPath()
        {
            return _contexts[_currentContext].GetDataPath();
        }

        /// <summary>
        /// Replaces a context with its next sibling. The next context is fetched first and the old
        /// one is then closed. The new one is added only if that close succeeds, and Add gives it
        /// the lowest free key, which may be the key just freed. If the close fails, its result is
        /// returned and contextIndex still names the old, still-open context. If there is no next
        /// sibling, the index becomes -1.
        /// </summary>
        public ContextResult OpenNext(ref int contextIndex, BaseContext.ProgressInfo progInfo)
        {
            ContextResult result;
            BaseContext context = GetNext(contextIndex, out result, progInfo);
            ContextResult closeResult = Close(ref contextIndex);
            if (closeResult != null)
                result = closeResult;
            else
                contextIndex = Add(context);

            return result;
        }

        /// <summary>
        /// Removes a context from the table and sets the caller's index to -1. An unknown index
        /// gets a Fatal InvalidIndex result. CmpMat, CmpLab, CmpEqu, SptMat, SptLab and SptEqu
        /// contexts that still have pending cost or rate changes get an error result and stay open.
        /// </summary>
        public ContextResult Close(ref int context)
        {
            if (context == -1 || !_contexts.ContainsKey(context) || _contexts[context] == null)
            {
                return new ContextResult(ContextResult.Severity.Fatal,
                                            ContextResult.ErrorNumber.InvalidIndex,
                                            "Context " + context + " isn't open",
                                            null);
            }

            // When closing a context, we have to end all consolidations with that context
            if (_undoList != null)
            {
                // Only the newest undo action is checked, and only an Equal path relation ends the
                // consolidation. An action on any other path leaves it running.
                UndoAction ua = _undoList.PeekUndoAction();
                if (ua != null)
                {
                    if (ua._dataPath.RelationTo(_contexts[context].GetDataPath()) == PL_DataPath.Relation.Equal)
                        _undoList.EndConsolidate();
                }
            }

            // Must ensure contexts are in a consistent state before closing!
            // Base contexts will always be in a consistent state upon closing
            switch (_contexts[context].GetView().Type)
            {
                case PLDataType.CmpMat:
                    CmpMat_Context cmpMat = GetCmpMat(context);
                    if (cmpMat.HasCostChanges())
                        return new ContextResult(ContextResult.Severity.Error,
                                                    ContextResult.ErrorNumber.UnknownError,
                                                    "Cannot close CmpMat_Context, there are changes pending.  Call CloseCmpMat()",
                                                    null);
                    break;
                case PLDataType.CmpLab:
                    CmpLab_Context cmpLab = GetCmpLab(context);
                    if (cmpLab.HasCostChanges())
                        return new ContextResult(ContextResult.Severity.Error,
                                                    ContextResult.ErrorNumber.UnknownError,
                                                    "Cannot close CmpLab_Context, there are changes pending.  Call CloseCmpLab()",
                                                    null);
                    break;
                case PLDataType.CmpEqu:
                    CmpEqu_Context cmpEqu = GetCmpEqu(context);
                    if (cmpEqu.HasCostChanges())
                        return new ContextResult(ContextResult.Severity.Error,
                                                    ContextResult.ErrorNumber.UnknownError,
                                                    "Cannot close CmpEqu_Context, there are changes pending.  Call CloseCmpEqu()",
                                                    null);
                    break;
                case PLDataType.SptMat:
                    SptMat_Context sptMat = GetSptMat(context);
                    if (sptMat.HasRateChanges())
                        return new ContextResult(ContextResult.Severity.Error,
                                                    ContextResult.ErrorNumber.UnknownError,
                                                    "Cannot close SptMat_Context, there are changes pending.  Call CloseSptMat()",
                                                    null);
                    break;
                case PLDataType.SptLab:
                    SptLab_Context sptLab = GetSptLab(context);
                    if (sptLab.HasRateChanges())
                        return new ContextResult(ContextResult.Severity.Error,
                                                    ContextResult.ErrorNumber.UnknownError,
                                                    "Cannot close SptLab_Context, there are changes pending.  Call CloseSptLab()",
                                                    null);
                    break;
                case PLDataType.SptEqu:
                    SptEqu_Context sptEqu = GetSptEqu(context);
                    if (sptEqu.HasRateChanges())
                        return new ContextResult(ContextResult.Severity.Error,
                                                    ContextResult.ErrorNumber.UnknownError,
                                                    "Cannot close SptEqu_Context, there are changes pending.  Call CloseSptEqu()",
                                                    null);
                    break;
            }

            // Clearing _currentContext when the closed context was current stops GetDataPath from
            // reading a removed entry.
            _contexts.Remove(context);
            if (_currentContext == context)
                _currentContext = -1;
            
            context = -1;

            return null;
        }

        /// <summary>
        /// Deletes the document behind the context and then closes the context. An invalid index
        /// asserts in debug builds and returns false with context set to -1. A failed delete
        /// returns false and leaves the context open.
        /// </summary>
        public bool DeleteCurrent(ref int context)
        {
            if (context < 0 || !_contexts.ContainsKey(context) || _contexts[context] == null)
            {
                Debug.Assert(false, "Specified context cannot be deleted.");
                context = -1;
                return false;
            }

            if (!_contexts[context].DeleteCurrent())
                return false;

            Close(ref context);

            return true;
        }

        /// <summary>
        /// Returns the context for the whole price list, which is kept outside the numbered table.
        /// The Add and Duplicate methods use its data path when they call the undo list's Before.
        /// </summary>
        public PL_Context GetPL() { return _contextPL; }
        #endregion

        #region Helper methods
        // This is the helper method that encapsulates the copy constructor pattern
        private BaseContext GetNext(int current, out ContextResult result, BaseContext.ProgressInfo progInfo)
        {
            // Asks the open context for its next sibling. If the table entry is null, this returns
            // null with a null result, and OpenNext then turns that into index -1.
            result = null;
            BaseContext newContext = null;
            if (_contexts[current] != null)
                newContext = _contexts[current].GetNext(out result, progInfo);
            return newContext;
        }

        /// <summary>
        /// Stores the context under the lowest non-negative key not yet in use and makes it
        /// current. For example, with keys 0 and 2 open, the new context gets key 1. A null context
        /// adds nothing, clears the current context and returns -1.
        /// </summary>
        private int Add(BaseContext context)
        {
            if (context == null)
            {
                _currentContext = -1;
                return -1;
            }

            for (int i = 0; ; ++i)
            {
                if (!_contexts.ContainsKey(i))
                {
                    _contexts.Add(i, context);
                    _currentContext = i;
                    return i;
                }
            }
        }
        #endregion

        #region BTax_Context
        /// <summary>
        /// Opens the burden tax document with the given type, or the first one when type is null. A
        /// missing type returns a NotFound error with index -1. A null type with no documents
        /// returns index -1 and no error. The progress callback runs, with 0 and the sibling count,
        /// only when opening from the first entry.
        /// </summary>
        public ContextResult OpenBTax(out int contextIndex, BaseContext.ProgressInfo progInfo, string type)
        {
            contextIndex = -1;
            ContextResult result = null;

            bool success;
            BurdenTaxDoc newDoc = null;
            if (type == null)
                success = PL.PLDoc.BurdenTaxes.GetFirst(out newDoc);
            else
            {
                success = PL.PLDoc.BurdenTaxes.Get(type, out newDoc);
                if (!success)
                    result = new ContextResult(ContextResult.Severity.Error,
                                                ContextResult.ErrorNumber.NotFound,
                                                RS.PLD_CANT_BE_FOUND(BaseContext.GetDataTypeDisplayText(PLDataType.BTax, false), type),
                                                null);
            }

            if (success)
            {
                contextIndex = Add(new BTax_Context(PL, new BTaxDocView(newDoc), _contextPL, _undoList));
                if (contextIndex != -1 && type == null && progInfo != null)
                    progInfo(0, _contexts[contextIndex].GetSiblingCount());
            }
            return result;
        }

        /// <summary>
        /// Creates a burden tax document with the given type inside one undo step. Before records
        /// the price-list path and After records a view of the added document. A DuplicateException
        /// calls Failed instead of After and returns a Duplicate error with index -1.
        /// </summary>
        public ContextResult AddBTax(out int contextIndex, string type)
        {
            contextIndex = -1;
            ContextResult result = null;

            BurdenTaxDoc newDoc = new BurdenTaxDoc();
            _undoList.Before(_contextPL.GetDataPath(), null);

            newDoc.Type = type;
            BTaxDocView newBTax = new BTaxDocView(newDoc);
            try
            {
                // AddBurden runs before After, so After is called only for a document that was
                // actually added.
                PL.AddBurden(newDoc);
                _undoList.After(new BTaxDocView(newBTax, false));
                contextIndex = Add(new BTax_Context(PL, newBTax, _contextPL, _undoList));
            }
            catch (DuplicateException e)
            {
                _undoList.Failed();
                result = new ContextResult(ContextResult.Severity.Error,
                                            ContextResult.ErrorNumber.Duplicate,
                                            RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.BTax, false), type),
                                            e);
            }

            return result;
        }

        /// <summary>
        /// Returns null for an unknown index. An index that holds another kind of context makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public BTax_Context GetBTax(int context)
        {
            if (_contexts.ContainsKey(context))
                return (BTax_Context)_contexts[context];
            return null;
        }
        #endregion

        #region Juris_Context
        // Route for the constructor after coming through the OpenJuris APIs
        private Juris_Context GetJurisContext(string juris, out ContextResult result)
        {
            // Finds a jurisdiction by name, or takes the first one when juris is null, and wraps
            // it in a new context that is not yet in the table. A missing name returns null with a
            // NotFound result. A null name with no jurisdictions returns null with no result.
            result = null;

            JurisDocView newJuris = null;
            if (juris == null)
            {
                JurisdictionDoc newDoc;
                if (PL.PLDoc.Jurisdictions.GetFirst(out newDoc))
                    newJuris = new JurisDocView(newDoc);
            }
            else
            {
                JurisdictionDoc newDoc;
                if (PL.PLDoc.Jurisdictions.Get(juris, out newDoc))
                    newJuris = new JurisDocView(newDoc);
                else
                    result = new ContextResult(ContextResult.Severity.Error,
                                                ContextResult.ErrorNumber.NotFound,
                                                BaseContext.GetDataTypeDisplayText(PLDataType.Juris, false) + " '" + juris + "' cannot be found.",
                                                null);
            }

            if (newJuris != null)
                return new Juris_Context(PL, newJuris, _contextPL, _undoList);

            return null;
        }

        /// <summary>
        /// Passes whatever GetJurisContext built to Add. When that is null, Add returns -1 and
        /// clears the current context, and the lookup's result, which may be null, is returned.
        /// </summary>
        public ContextResult OpenJuris(out int contextIndex, BaseContext.ProgressInfo progInfo, string juris)
        {
            ContextResult result;
            Juris_Context context = GetJurisContext(juris, out result);
            contextIndex = Add(context);

            if (contextIndex != -1 && juris == null && progInfo != null)
                progInfo(0, _contexts[contextIndex].GetSiblingCount());

            return result;
        }

        /// <summary>
        /// Names the new document through PL.SetJurisdictionName and adds it inside the try block.
        /// Any DuplicateException thrown there calls Failed and returns a Duplicate error, leaving
        /// contextIndex at -1.
        /// </summary>
        public ContextResult AddJuris(out int contextIndex, string juris)
        {
            contextIndex = -1;
            ContextResult result = null;

            JurisdictionDoc newDoc = new JurisdictionDoc();
            _undoList.Before(_contextPL.GetDataPath(), null);

            try
            {
                PL.SetJurisdictionName(newDoc, juris);
                JurisDocView newJuris = new JurisDocView(newDoc);
                PL.PLDoc.Jurisdictions.Add(newJuris._doc);
                _undoList.After(new JurisDocView(newJuris, false));
                contextIndex = Add(new Juris_Context(PL, newJuris, _contextPL, _undoList));
            }
            catch (DuplicateException e)
            {
                _undoList.Failed();
                result = new ContextResult(ContextResult.Severity.Error,
                                            ContextResult.ErrorNumber.Duplicate,
                                            RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.Juris, false), juris),
                                            e);
            }

            return result;
        }

        /// <summary>
        /// Copies a named jurisdiction through DuplicateJurisdiction and returns the name the copy
        /// received, without opening a context. A missing name returns a NotFound error, leaves
        /// newJuris empty and begins no undo step.
        /// </summary>
        public ContextResult DuplicateJuris(string juris, out string newJuris)
        {
            ContextResult result = null;

            newJuris = "";
            JurisdictionDoc currJurisDoc;
            if (_plDocView._pl.PLDoc.Jurisdictions.Get(juris, out currJurisDoc))
            {
                _undoList.Before(_contextPL.GetDataPath(), null);

                JurisDocView currJuris = new JurisDocView(currJurisDoc);
                JurisdictionDoc newJurisDoc = _plDocView._pl.DuplicateJurisdiction(currJuris._doc);
                newJuris = newJurisDoc.Name;
                _undoList.After(new JurisDocView(newJurisDoc));
            }
            else
            {
                result = new ContextResult(ContextResult.Severity.Error,
                                            ContextResult.ErrorNumber.NotFound,
                                            "Cannot duplicate the specified jurisdiction because it could not be found in the price list",
                                            new System.Exception("Cannot duplicate the specified jurisdiction because it could not be found in the price list"));
            }

            return result;
        }

        public Juris_Context GetJuris(int context)
        {
            if (_contexts.ContainsKey(context))
                return (Juris_Context)_contexts[context];
            return null;
        }

        /// <summary>
        /// Copies each named jurisdiction into a new transfer container that carries the price
        /// list's currency. When cut is set, it also deletes each jurisdiction, and all of these
        /// deletions fall inside one undo group. It returns true only when every name was opened
        /// and, if cutting, deleted.
        /// </summary>
        public bool CopyJuris(string[] jurisdictions, out TransferContainerDoc containerDoc, bool cut)
        {
            bool containsErrors;
            if (cut)
                UndoGroupBegin();

            int numErrors = 0;
            int numAttempted = 0;
            containerDoc = new TransferContainerDoc() {
                Currency = _plDocView._pl.PLDoc.PLInfo.Currency 
            };
            for (int i = 0; i < jurisdictions.Length; ++i)
            {
                ++numAttempted;
                containsErrors = false;
                int contextIdx;
                // Open the current item
                if (OpenJuris(out contextIdx, null, jurisdictions[i]) != null || contextIdx == -1)
                {
                    // The jurisdiction could not be found
                    containsErrors = true;
                }
                else
                {
                    Juris_Context currJurisContext = GetJuris(contextIdx);
                    // The copy goes into the container before the cut deletes the original, so an
                    // item still lands in the container even if its delete then fails.
                    JurisdictionDoc newDoc = new JurisdictionDoc(((JurisDocView) currJurisContext.GetView())._doc);
                    containerDoc.Jurisdictions.Add(newDoc);
                    if (cut)
                    {
                        // Deletes the jurisdiction when "cut" is selected
                        if (!currJurisContext.DeleteCurrent())
                        {
                            containsErrors = true;
                        }
                    }
                    // Closing the context frees its key in the table before the next name is
                    // opened.
                    Close(ref contextIdx);
                }
                if (containsErrors)
                {
                    ++numErrors;
                    continue;
                }
            }

            if (cut)
                UndoGroupEnd();
            // After a cut, a partial failure, where some names failed but not all, undoes the
            // group. For example, three names with one missing give 3 attempted and 1 error, so
            // the two deletions are rolled back, although the container still holds their copies.
            // When every name fails, no undo runs.
            if (cut && numAttempted > numErrors && numErrors > 0)
                _undoList.Undo();

            return numErrors == 0;
        }

        /// <summary>
        /// Adds each jurisdiction from a transfer container into the price list inside one undo
        /// group. When a jurisdiction with the same name but different content already exists,
        /// conflictResolutionFunction decides what happens. The first error stops the loop, and the
        /// group is undone. If the container's currency cannot be pasted into this price list, the
        /// method returns false before any undo group begins.
        /// </summary>
        public bool PasteJuris(TransferContainerDoc containerDoc, ConflictResolutionFunc conflictResolutionFunction)
        {
            if(!CurrencyDoc.IsValidForPaste(containerDoc.Currency, _plDocView._pl.PLDoc.PLInfo.Currency))
                return false;

            int numErrors = 0;

            UndoGroupBegin();
            JurisdictionDoc newJurisDoc;
            if (containerDoc.Jurisdictions.GetFirst(out newJurisDoc))
            {
                bool repeat = false;
                // response carries over from one document to the next. Once the callback sets
                // repeat, it is not asked again, and its last answer applies to every later
                // conflict.
                DuplicateResolutionAnswer response = DuplicateResolutionAnswer.UseOriginal;
                do
                {
                    int contextIdx = -1;
                    ContextResult result = null;
                    JurisdictionDoc currJurisDoc;
                    if (_plDocView._pl.PLDoc.Jurisdictions.Get(newJurisDoc.Name, out currJurisDoc))
                    {
                        // An identical existing document is skipped. In a do-while loop, continue
                        // jumps to the GetNext condition, so the loop moves on to the next
                        // document.
                        if (newJurisDoc.Equals(currJurisDoc)) continue;
                        if (repeat == false && conflictResolutionFunction != null)
                            response = conflictResolutionFunction(BaseContext.GetDataTypeDisplayText(PLDataType.Juris, false), newJurisDoc.Name, out repeat);

                        switch (response)
                        {
                            // AbortProcess leaves result null and contextIdx at -1. The check
                            // below counts that as an error, which ends the loop and undoes
                            // everything pasted so far.
                            case DuplicateResolutionAnswer.AbortProcess:
                                break;
                            case DuplicateResolutionAnswer.Replace:
                                // Replace reopens the existing jurisdiction so that SetFromView
                                // below overwrites its contents.
                                result = OpenJuris(out contextIdx, null, newJurisDoc.Name);
                                break;
                            case DuplicateResolutionAnswer.Clone:
                                result = AddJuris(out contextIdx, newJurisDoc.Name);
                                // When the name is taken, the exception's AlternativeCode supplies
                                // a new name. After a successful add under that name, the incoming
                                // document is renamed to match before its contents are copied in
                                // below.
                                if (result != null && result._errorNumber == ContextResult.ErrorNumber.Duplicate)
                                {
                                    string newCode = ((DuplicateException)result._exception).AlternativeCode;
                                    result = AddJuris(out contextIdx, newCode);
                                    if (null == result)
                                    {
                                        PL.SetJurisdictionName(newJurisDoc, newCode);
                                    }
                                }
                                break;
                            case DuplicateResolutionAnswer.UseOriginal:
                                // A Skip, whether repeated or given once, moves straight on to
                                // the next document without counting an error.
                                continue;
                            default:
                                break;
                        }
                    }
                    else
                        result = AddJuris(out contextIdx, newJurisDoc.Name);

                    // Any non-null result or a missing context counts as an error, including a
                    // failed second AddJuris in the Clone case.
                    bool containsErrors = (result != null || contextIdx == -1);
                    if (!containsErrors)
                    {
                        Juris_Context currContext = GetJuris(contextIdx);
                        // SetFromView copies the incoming document into the opened or added
                        // jurisdiction, and any failed entry in its results counts as an error.
                        ContextResult[] setResults = currContext.SetFromView(new JurisDocView(newJurisDoc), true);
                        containsErrors = ContextResult.AnyFailed(setResults);
                        Close(ref contextIdx);
                    }
                    if(containsErrors)
                    {
                        ++numErrors;
                        break;
                    }
                }
                while (containerDoc.Jurisdictions.GetNext(ref newJurisDoc));
            }
            UndoGroupEnd();
            // Undo runs after UndoGroupEnd, so it applies to the group just closed.
            if (numErrors > 0)
                _undoList.Undo();

            return numErrors == 0;
        }
        #endregion

        #region STaxItemList_Context
        // Route for the constructor after coming through the OpenSTaxItemList
        private STaxItemList_Context GetSTaxItemListContext(string name, out ContextResult result)
        {
            // Works like GetJurisContext, but over the sales tax item lists held under the
            // jurisdictions collection. A missing name returns NotFound, and a null name with no
            // lists returns null with no result.
            result = null;

            STaxItemListDocView newSTaxItemList = null;
            if (name == null)
            {
                SalesTaxItemListDoc newDoc;
                if (PL.PLDoc.Jurisdictions.SalesTaxItemLists.GetFirst(out newDoc))
                    newSTaxItemList = new STaxItemListDocView(newDoc);
            }
            else
            {
                SalesTaxItemListDoc newDoc;
                if (PL.PLDoc.Jurisdictions.SalesTaxItemLists.Get(name, out newDoc))
                    newSTaxItemList = new STaxItemListDocView(newDoc);
                else
                    result = new ContextResult(ContextResult.Severity.Error,
                                                ContextResult.ErrorNumber.NotFound,
                                                BaseContext.GetDataTypeDisplayText(PLDataType.STaxItemList, false) + " '" + name + "' cannot be found.",
                                                null);
            }

            if (newSTaxItemList != null)
                return new STaxItemList_Context(PL, newSTaxItemList, _contextPL, _undoList);

            return null;
        }

        /// <summary>
        /// Adds the context built by GetSTaxItemListContext and calls the progress callback only
        /// when opening from the first list.
        /// </summary>
        public ContextResult OpenSTaxItemList(out int contextIndex, BaseContext.ProgressInfo progInfo, string name)
        {
            ContextResult result;
            STaxItemList_Context newContext = GetSTaxItemListContext(name, out result);
            contextIndex = Add(newContext);

            if (contextIndex != -1 && name == null && progInfo != null)
                progInfo(0, _contexts[contextIndex].GetSiblingCount());

            return result;
        }

        /// <summary>
        /// Creates a named sales tax item list between the undo list's Before and After calls. A
        /// DuplicateException calls Failed and returns a Duplicate error with index -1.
        /// </summary>
        public ContextResult AddSTaxItemList(out int contextIndex, string name)
        {
            contextIndex = -1;
            ContextResult result = null;

            SalesTaxItemListDoc newDoc = new SalesTaxItemListDoc();
            _undoList.Before(_contextPL.GetDataPath(), null);

            newDoc.Name = name;
            STaxItemListDocView newSTaxItemList = new STaxItemListDocView(newDoc);
            try
            {
                // The add goes straight into PLDoc's item-list collection, and After runs only if
                // that add succeeds.
                PL.PLDoc.Jurisdictions.SalesTaxItemLists.Add(newSTaxItemList._doc);
                _undoList.After(new STaxItemListDocView(newSTaxItemList, false));
                contextIndex = Add(new STaxItemList_Context(PL, newSTaxItemList, _contextPL, _undoList));
            }
            catch (DuplicateException e)
            {
                _undoList.Failed();
                result = new ContextResult(ContextResult.Severity.Error,
                                            ContextResult.ErrorNumber.Duplicate,
                                            RS.PLD_ALREADY_EXISTS(BaseContext.GetDataTypeDisplayText(PLDataType.STaxItemList, false), name),
                                            e);
            }

            return result;
        }

        /// <summary>
        /// Copies a named item list through DuplicateSalesTaxItemList and returns the copy's name
        /// without opening a context. A missing name returns NotFound, leaves newName empty and
        /// begins no undo step.
        /// </summary>
        public ContextResult DuplicateSTaxItemList(string name, out string newName) 
        {
            ContextResult result = null;

            newName = "";
            SalesTaxItemListDoc currSTaxItemListDoc;
            if (_plDocView._pl.PLDoc.Jurisdictions.SalesTaxItemLists.Get(name, out currSTaxItemListDoc)) 
            {
                _undoList.Before(_contextPL.GetDataPath(), null);

                STaxItemListDocView currSTaxItemList = new STaxItemListDocView(currSTaxItemListDoc);
                SalesTaxItemListDoc newSTaxItemListDoc = _plDocView._pl.DuplicateSalesTaxItemList(currSTaxItemList._doc);
                newName = newSTaxItemListDoc.Name;
                _undoList.After(new STaxItemListDocView(newSTaxItemListDoc));
            }
            else 
            {
                result = new ContextResult(ContextResult.Severity.Error, 
                                            ContextResult.ErrorNumber.NotFound,
                                            "Cannot duplicate the specified sales tax item list because it could not be found in the price list",
                                            new System.Exception("Cannot duplicate the specified sales tax item list because it could not be found in the price list"));
            }

            return result;
        }

        /// <summary>
        /// Returns null for an unknown index. Any other kind of context at that index makes the
        /// cast throw InvalidCastException.
        /// </summary>
        public STaxItemList_Context GetSTaxItemList(int context)
        {
            if (_contexts.ContainsKey(context))
                return (STaxItemList_Context)_contexts[context];
            return null;
        }
        #endregion
    }
}
