/*
 * Drives the assemblies part of an activity screen: it fills the phase, assembly-type and type
 * combos, builds cached component and support-event lookup lists per assembly type, shows the
 * focused assembly with the activity's price fields, and adds or deletes assemblies. Nearly every
 * path first checks CurrCtxt() and then branches on _isHeading, reading the record either through
 * GetHdrAct cast to ItmAct_Context or through GetItmAct on _ctxt._current. Record cursors are
 * opened into _ctxt._temp or _ctxt._primary, and each call's result is kept in _lastRes. Edits
 * call PrepareUndo first, and _updating is raised around programmatic field writes so the change
 * handlers return early instead of writing back.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Global;
using Ixrerio.UI.ProjPLShared;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

#endregion

namespace Ixrerio.UI.PLControls
{
    public partial class ItemActivity : PLScreen
    {
        #region Private Methods

        /// <summary>
        /// Picks which labor support-event description to show from the LaborEfficiency setting:
        /// the breakout mode uses RestDesc, the factor mode uses Desc, and any other value falls
        /// back to TotalDesc.
        /// </summary>
        private string GetLaborDesc(SptLab_Context sptCtxt)
        {
            if (LaborEfficiency == LaborEfficienciesType.RSRWithBreakout)
            {
                return sptCtxt.RestDesc;
            }
            else if (LaborEfficiency == LaborEfficienciesType.RSRWithFactor)
            {
                return sptCtxt.Desc;
            }

            return sptCtxt.TotalDesc;
        }

        /// <summary>
        /// Shows or hides the quality, reference and sustainability fields and the sales-tax tab
        /// depending on whether the record is a heading. The Contains checks mean repeated calls
        /// never add the tab twice or remove it when it is absent. The selected tab is reset to the
        /// first page only when the page set actually changed, so a removed tab cannot stay
        /// selected.
        /// </summary>
        private void SetVis()
        {
            // Some stuff is not available for headings
            if (_isHeading)
            {
                _quality.Visible = false;
                _qualityLbl.Visible = false;

                _reference.Visible = false;
                _referenceLbl.Visible = false;

                _green.Visible = false;
                _greenLbl.Visible = false;

                if (_actTabs.TabPages.Contains(_salesTaxes))
                {
                    _actTabs.TabPages.Remove(_salesTaxes);
                    _actTabs.SelectedIndex = 0;
                }
            }
            else
            {
                _quality.Visible = true;
                _qualityLbl.Visible = true;

                _reference.Visible = true;
                _referenceLbl.Visible = true;

                // PL Sustainability
                if (Xm8State.IsAvailable(AvailableEnum.GreenPriceList))
                {
                    // Even for item records, the sustainability field and its label appear only
                    // when the GreenPriceList feature is available.
                    _green.Visible = true;
                    _greenLbl.Visible = true;
                }
                else
                {
                    _green.Visible = false;
                    _greenLbl.Visible = false;
                }

                if (!_actTabs.TabPages.Contains(_salesTaxes))
                {
                    _actTabs.TabPages.Add(_salesTaxes);
                    _actTabs.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Runs the normal undo preparation and then opens an undo group with
        /// UndoGroupBegin(false); DelAsm uses the same pairing and closes its group with
        /// UndoGroupEnd once the grouped changes are done.
        /// </summary>
        private void PreparePriceUndo()
        {
            PrepareUndo();
            _plDataMod.UndoGroupBegin(false);
        }

        /// <summary>
        /// Locks the activity price fields that assemblies already drive. Any material assembly
        /// makes material, contractor and non-contractor read-only, any labor assembly locks retail
        /// labor, wage and overhead, and any equipment assembly locks equipment. For example, a
        /// record with two labor assemblies and no others leaves material and equipment editable
        /// unless _readOnly is set. Burden is read-only in every case. With no current record
        /// nothing changes.
        /// </summary>
        private void SetAsmTypeEnabling()
        {
            if (!CurrCtxt())
            {
                return;
            }

            AssemblyList asms;
            if (_isHeading)
            {
                // Heading records come back from GetHdrAct and are cast to ItmAct_Context, so both
                // branches expose the same FullAssemblyList counts.
                asms = ((ItmAct_Context)_plDataMod.GetHdrAct(_ctxt._current)).FullAssemblyList;
            }
            else
            {
                asms = _plDataMod.GetItmAct(_ctxt._current).FullAssemblyList;
            }
            bool notMatEditable = (asms.MaterialAssemblyCount > 0);
            _mat.ReadOnly = notMatEditable || _readOnly;
            _contractor.ReadOnly = notMatEditable || _readOnly;
            _nonContractor.ReadOnly = notMatEditable || _readOnly;

            bool notLabEdtiable = (asms.LaborAssemblyCount > 0);
            _retailLab.ReadOnly = notLabEdtiable || _readOnly;
            _wage.ReadOnly = notLabEdtiable || _readOnly;
            _overhead.ReadOnly = notLabEdtiable || _readOnly;
            _burden.ReadOnly = true;

            bool notEquEditable = (asms.EquipmentAssemblyCount > 0);
            _equipment.ReadOnly = notEquEditable || _readOnly;
        }

        /// <summary>
        /// Refills the phase, assembly-type and type combos; each is cleared before it is filled,
        /// so calling this again does not duplicate items.
        /// </summary>
        private void SetCombos()
        {
            // Activity combos
            _phase.Items.Clear();
            String[] phases = _plDataMod.GetPhaseChoices(true);
            int[] ids = _plDataMod.GetPhaseIDs(true);
            if (phases != null)
            {
                // The loop starts at index 1, so the first entry keeps its text untranslated while
                // each later phase is converted for display with its matching ID; ids must be at
                // least as long as phases.
                for (int i = 1; i < phases.Length; i++)
                {
                    phases[i] = Xm8State.Translator.PhaseDescToDisplay(ids[i], phases[i]);
                }
                _phase.Items.AddRange(phases);
            }

            // Assembly Combos
            _asmType.Items.Clear();
            // Only equipment, material and labor types are offered, in that order, and
            // DisplayMember makes the combo show each item's Value.
            DbUIList asmTypes = new PLConst().AsmTypeList;
            CoreForm.AddDbUIValueToCombo(_asmType, asmTypes, "EQU");
            CoreForm.AddDbUIValueToCombo(_asmType, asmTypes, "MAT");
            CoreForm.AddDbUIValueToCombo(_asmType, asmTypes, "RLB");
            _asmType.DisplayMember = "Value";

            _type.Items.Clear();
            // The type combo has two entries; _Type_SelectedIndexChanged passes true to ActTypeChg
            // when index 1, the link entry, is chosen.
            _type.Items.AddRange(new object[] {
                                                  RS.PL_CONTROLS_ASSEMBLY,
                                                  RS.PL_CONTROLS_LINK});
        }

        /// <summary>
        /// Fills the cached component and support-event lists for one assembly type (equipment,
        /// material or labor); any other value does nothing. Each walk opens a cursor into
        /// _ctxt._temp and continues while _lastRes stays null and TmpCtxt() holds, advancing with
        /// OpenNext. CloseTemp runs before the first walk and after each walk so a previous cursor
        /// is never carried into the next one. Afterwards the matching _equBuilt, _matBuilt or
        /// _labBuilt flag is set, and SetDepCombos checks those flags to avoid rebuilding.
        /// </summary>
        private void BuildCmpLists(string cmpDbVal)
        {
            _ctxt.CloseTemp();

            if (cmpDbVal == PLConst.EQU_ASM_DB_VAL)
            {
                _cmpEquList.Clear();
                _lastRes = _plDataMod.OpenCmpEqu(out _ctxt._temp, null, null);
                while (_lastRes == null && TmpCtxt())
                {
                    CmpEqu_Context cmpCtxt = _plDataMod.GetCmpEqu(_ctxt._temp);
                    // Codes and descriptions are converted to display form before caching, so the
                    // lookups show display codes; code that reads codes back from the grid
                    // converts them with CmpCodeFromDisplay.
                    _cmpEquList.Add(new Comp(Xm8State.Translator.CmpCodeToDisplay(Core.Data.DivType.EquipmentCode, cmpCtxt.Cmp),
                        Xm8State.Translator.CmpDescToDisplay(Core.Data.DivType.EquipmentCode, cmpCtxt.Cmp, cmpCtxt.Desc),
                        cmpCtxt.UnitPrice));
                    _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                }
                _ctxt.CloseTemp();

                _sptEquList.Clear();
                // Each support-event list starts with a none entry that has an empty description
                // and zero rate, so the lookup offers a no-support-event choice ahead of the real
                // entries.
                _sptEquList.Add(new SupEv(PLConst.NONE_STR, "", 0));
                _lastRes = _plDataMod.OpenSptEqu(out _ctxt._temp, null, null);
                while (_lastRes == null && TmpCtxt())
                {
                    SptEqu_Context sptCtxt = _plDataMod.GetSptEqu(_ctxt._temp);
                    _sptEquList.Add(new SupEv(Xm8State.Translator.SptCodeToDisplay(Core.Data.DivType.EquipmentCode, sptCtxt.Spt),
                        Xm8State.Translator.SptDescToDisplay(Core.Data.DivType.EquipmentCode, sptCtxt.Spt, sptCtxt.Desc),
                        sptCtxt.Rate));
                    _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                }
                _ctxt.CloseTemp();

                _equBuilt = true;
            }
            else if (cmpDbVal == PLConst.MAT_ASM_DB_VAL)
            {
                _cmpMatList.Clear();
                //calls in this file are valid only for ItemAct records, not for HdrAct records
                _lastRes = _plDataMod.OpenCmpMat(out _ctxt._temp, null, null);
                while (_lastRes == null && TmpCtxt())
                {
                    CmpMat_Context cmpCtxt = _plDataMod.GetCmpMat(_ctxt._temp);
                    _cmpMatList.Add(new Comp(Xm8State.Translator.CmpCodeToDisplay(Core.Data.DivType.MaterialCode, cmpCtxt.Cmp),
                        Xm8State.Translator.CmpDescToDisplay(Core.Data.DivType.MaterialCode, cmpCtxt.Cmp, cmpCtxt.Desc),
                        cmpCtxt.UnitPrice));
                    _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                }
                _ctxt.CloseTemp();

                _sptMatList.Clear();
                _sptMatList.Add(new SupEv(PLConst.NONE_STR, "", 0));
                //calls in this file are valid only for ItemAct records, not for HdrAct records
                _lastRes = _plDataMod.OpenSptMat(out _ctxt._temp, null, null);
                while (_lastRes == null && TmpCtxt())
                {
                    SptMat_Context sptCtxt = _plDataMod.GetSptMat(_ctxt._temp);
                    _sptMatList.Add(new SupEv(Xm8State.Translator.SptCodeToDisplay(Core.Data.DivType.MaterialCode, sptCtxt.Spt),
                        Xm8State.Translator.SptDescToDisplay(Core.Data.DivType.MaterialCode, sptCtxt.Spt, sptCtxt.Desc),
                        sptCtxt.Rate));
                    _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                }
                _ctxt.CloseTemp();

                _matBuilt = true;
            }
            else if (cmpDbVal == PLConst.LAB_ASM_DB_VAL)
            {
                _cmpLabList.Clear();
                _lastRes = _plDataMod.OpenCmpLab(out _ctxt._temp, null, null);
                while (_lastRes == null && TmpCtxt())
                {
                    CmpLab_Context cmpCtxt = _plDataMod.GetCmpLab(_ctxt._temp);
                    // Unlike equipment and material, which take UnitPrice directly, the labor
                    // component price is computed from the component's base, markup and burden
                    // through Calculate.Lab.
                    double price =
                        Ixrerio.Busi.Monetary.Calculate.Lab(cmpCtxt.Base, cmpCtxt.Markup, cmpCtxt.Burden);
                    _cmpLabList.Add(new Comp(Xm8State.Translator.CmpCodeToDisplay(Core.Data.DivType.LaborCode, cmpCtxt.Cmp),
                        Xm8State.Translator.CmpDescToDisplay(Core.Data.DivType.LaborCode, cmpCtxt.Cmp, cmpCtxt.Desc),
                        price));
                    _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                }
                _ctxt.CloseTemp();

                _sptLabList.Clear();
                _sptLabList.Add(new SupEv(PLConst.NONE_STR, "", 0));
                //calls in this file are valid only for ItemAct records, not for HdrAct records
                _lastRes = _plDataMod.OpenSptLab(out _ctxt._temp, null, null);
                while (_lastRes == null && TmpCtxt())
                {
                    SptLab_Context sptCtxt = _plDataMod.GetSptLab(_ctxt._temp);
                    _sptLabList.Add(new SupEv(Xm8State.Translator.SptCodeToDisplay(Core.Data.DivType.LaborCode, sptCtxt.Spt),
                        Xm8State.Translator.SptDescToDisplay(Core.Data.DivType.LaborCode, sptCtxt.Spt, sptCtxt.Desc),
                        sptCtxt.Rate));
                    _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                }
                _ctxt.CloseTemp();

                _labBuilt = true;
            }
        }

        /// <summary>
        /// Points the support-event and component lookups at the cached lists for the type chosen
        /// in _asmType, building those lists on first use. It returns early when no type is
        /// selected or the type equals _lastAsmType, so selecting the same type again does not
        /// reassign the data sources. An unrecognised type is still stored in _lastAsmType and
        /// leaves the sources unchanged, but the drop-down row counts are set regardless.
        /// </summary>
        private void SetDepCombos()
        {
            string type = CoreForm.GetComboDbValue(_asmType);
            if (type.Length == 0)
            {
                return;
            }

            if (type == _lastAsmType)
            {
                return;
            }

            _lastAsmType = type;

            if (_lastAsmType == "EQU")
            {
                if (!_equBuilt)
                {
                    BuildCmpLists("EQU");
                }

                _spt.Properties.LookUpData.DataSource = _sptEquList;
                _cmp.Properties.LookUpData.DataSource = _cmpEquList;
            }
            else if (_lastAsmType == "MAT")
            {
                if (!_matBuilt)
                {
                    BuildCmpLists("MAT");
                }

                _spt.Properties.LookUpData.DataSource = _sptMatList;
                _cmp.Properties.LookUpData.DataSource = _cmpMatList;
            }
            else if (_lastAsmType == "RLB")
            {
                if (!_labBuilt)
                {
                    BuildCmpLists("RLB");
                }

                _spt.Properties.LookUpData.DataSource = _sptLabList;
                _cmp.Properties.LookUpData.DataSource = _cmpLabList;
            }

            _spt.Properties.DropDownRows = PLCommon.SPT_DROP_ROWS;
            _cmp.Properties.DropDownRows = PLCommon.CMP_DROP_ROWS;
        }

        /// <summary>
        /// Loads jurisdiction names into _juris and selects the primary one. If the open call fails
        /// or yields no record, the combo and tax grid are disabled and the grid's data source is
        /// cleared instead. When several jurisdictions are flagged primary the last one wins, and
        /// with none flagged index 0 is selected; for example, names A, B, C with B primary give
        /// selTax = 1.
        /// </summary>
        private void SetJurisdiction()
        {
            _ctxt.CloseTemp();

            _juris.Items.Clear();
            _lastRes = _plDataMod.OpenJuris(out _ctxt._temp, null, null);
            if (!(_lastRes == null && TmpCtxt()))
            {
                _juris.Enabled = false;
                _taxTable.DataSource = null;
                _taxTable.RefreshDataSource();
                _taxTable.Enabled = false;
                return;
            }

            int selTax = 0;
            int i = 0;
            while (_lastRes == null && TmpCtxt())
            {
                Juris_Context jCtxt = _plDataMod.GetJuris(_ctxt._temp);
                _juris.Items.Add(jCtxt.Name);
                if (jCtxt.IsPrimary)
                {
                    selTax = i;
                }
                _lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
                i++;
            }
            _ctxt.CloseTemp();
            // i counts the names added, so a selection is only set when the list is not empty.
            if (i > 0)
            {
                _juris.SelectedIndex = selTax;
            }
        }

        /// <summary>
        /// Leaves add mode: disables the type combo, clears the assembly fields and enables the
        /// editors only if the assembly list still holds entries.
        /// </summary>
        private void CancelAdd()
        {
            _addMode = false;
            _asmType.Enabled = false;

            ClearAsmFields();
            EnableAsmFields(_asmList.Count > 0);
        }

        /// <summary>
        /// Caps each price field so raising it cannot push the replacement price past its own
        /// maximum. The headroom is the replacement price's MaxValue minus its current value, and
        /// each field may rise by that headroom above its own current value. For example, with a
        /// replacement maximum of 1000 and value 600, a material field at 100 may go up to 500.
        /// Contractor and non-contractor use the material field's headroom, overhead and wage use
        /// retail labor's, and wage and equipment are also clamped to fixed ceilings.
        /// </summary>
        private void SetMaxVals()
        {
            Decimal maxPrice = _replacePrice.MaxValue - _replacePrice.DecimalVal;

            // Mat
            _mat.MaxValue = maxPrice + _mat.DecimalVal;

            // Cts/Sub
            Decimal maxMat = _mat.MaxValue - _mat.DecimalVal;
            _contractor.MaxValue = maxMat + _contractor.DecimalVal;
            _nonContractor.MaxValue = maxMat + _nonContractor.DecimalVal;

            // Retail Lab
            _retailLab.MaxValue = maxPrice + _retailLab.DecimalVal;

            // Overhead
            Decimal maxLab = _retailLab.MaxValue - _retailLab.DecimalVal;
            _overhead.MaxValue = maxLab + _overhead.DecimalVal;

            // Wage
            _wage.MaxValue = Math.Min(99999999.99M, maxLab + _wage.DecimalVal);

            // Equipment
            _equipment.MaxValue = Math.Min(999999999.99M, maxPrice + _equipment.DecimalVal);

            // Market Conditions
            _marketConditions.MaxValue =
                maxPrice + _marketConditions.DecimalVal;
            // The lower bound lets market conditions fall only by the rest of the replacement
            // price; for example, a replacement price of 600 containing market conditions of 50
            // gives a minimum of -(600 - 50) = -550.
            _marketConditions.MinValue =
                -(_replacePrice.DecimalVal - _marketConditions.DecimalVal);
        }

        /// <summary>
        /// Resets every assembly editor to its empty state and hides the inherited message.
        /// _updating is raised meanwhile so the editors' change handlers ignore these programmatic
        /// writes, and its prior value is restored rather than set to false, so a caller that had
        /// already raised it stays covered.
        /// </summary>
        private void ClearAsmFields()
        {
            // Don't trigger events
            bool updating = _updating;
            _updating = true;

            _asmType.SelectedIndex = -1;
            _cmp.EditValue = "";
            _spt.EditValue = "";
            _directYield.DoubleVal = 0;
            _desc.Text = "";
            _compPrc.DoubleVal = 0;
            _compUnit.Text = "";
            _yield.DoubleVal = 0;
            _supEventPer.Text = "";
            _ppu.DoubleVal = 0;
            _supportEvents.Text = RS.PL_CONTROLS_NO_SPT;
            _inheritedMsg.Hide();
            // Restore
            _updating = updating;
        }

        /// <summary>
        /// Enables the component, support-event and direct-yield editors as requested, but never
        /// while the screen is read-only.
        /// </summary>
        private void EnableAsmFields(bool enable)
        {
            _cmp.Enabled = _readOnly ? false : enable;
            _spt.Enabled = _readOnly ? false : enable;
            _directYield.Enabled = _readOnly ? false : enable;
        }

        /// <summary>
        /// Loads the assembly's codes and direct yield into the editors. The editors and the delete
        /// button are enabled only when the screen is writable and the assembly is not inherited,
        /// and the inherited message is shown for inherited ones. It ends by filling the derived
        /// display fields through SetDepAsmFields.
        /// </summary>
        private void SetAsmInfo(Asm asm)
        {
            // Use Code
            _cmp.EditValue = asm.CmpCode;
            _spt.EditValue = asm.Spt;
            _directYield.DoubleVal = asm.DirectYield;

            // only enable if it's not inherited
            bool enable = !_readOnly && !asm.Inherited;
            _deleteAsm.Enabled = enable;
            _cmp.Enabled = enable;
            _spt.Enabled = enable;
            _directYield.Enabled = enable;

            _inheritedMsg.Visible =
                asm.Inherited;

            SetDepAsmFields(asm);
        }

        /// <summary>
        /// Fills the display fields from an assembly and then refreshes the activity's price fields
        /// and their limits. SptPer is held as a percentage, so it is divided by 100 before p3
        /// formatting; for example, 12.5 becomes 0.125 and shows as about (12.500%).
        /// </summary>
        private void SetDepAsmFields(Asm asm)
        {
            // Use Display
            _desc.Text = asm.CmpDesc;
            _compPrc.DoubleVal = asm.CmpPrice;
            _compUnit.Text = "/ " + asm.Unit;
            _supEventPer.Text = "(" + (asm.SptPer / 100.0).ToString("p3") + ")";
            // calc
            _yield.DoubleVal = Calculate.Yield(asm.DirectYield, asm.SptPer);
            _ppu.DoubleVal = Calculate.AsmPricePerUnit(asm.CmpPrice,
                asm.DirectYield, asm.SptPer, true, (asm.AsmType == "RLB"));
            String supDesc = asm.SptDesc;
            if (supDesc.Length > 0)
            {
                _supportEvents.Text = asm.SptDesc;
            }
            else
            {
                _supportEvents.Text = RS.PL_CONTROLS_NO_SPT;
            }

            // Without a current record only the assembly fields are filled, and the activity
            // prices and maximums keep their earlier values.
            if (!CurrCtxt())
            {
                return;
            }
            ActivityInstance activityInstance;
            if (_isHeading)
            {
                activityInstance =
                    ((ItmAct_Context)_plDataMod.GetHdrAct(_ctxt._current)).MyActivityInstance;
            }
            else
            {
                activityInstance =
                    _plDataMod.GetItmAct(_ctxt._current).MyActivityInstance;
            }

            // Activity Fileds
            if (activityInstance != null && activityInstance.Prices != null)
            {
                SetActivityFields(activityInstance);
            }

            SetMaxVals();
        }

        /// <summary>
        /// Copies the activity's material, equipment, labor breakdown, market conditions and total
        /// prices into the matching fields; ai.Prices must not be null, which SetDepAsmFields
        /// checks before calling this.
        /// </summary>
        private void SetActivityFields(ActivityInstance ai)
        {
            // Activity Fields
            _mat.DoubleVal = ai.Prices.Material;
            _contractor.DoubleVal = ai.Prices.MaterialCS;
            _nonContractor.DoubleVal = ai.Prices.MaterialNCS;

            _equipment.DoubleVal = ai.Prices.Equipment;

            _retailLab.DoubleVal = ai.Prices.Labor;
            _wage.DoubleVal = ai.Prices.LaborBase;
            _burden.DoubleVal = ai.Prices.LaborBurden;
            _overhead.DoubleVal = ai.Prices.LaborMarkup;

            _marketConditions.DoubleVal = ai.Prices.MarketConditions;
            _replacePrice.DoubleVal = ai.Prices.Total;
        }

        /// <summary>
        /// Sets every activity price field to zero; DelAsm uses it when the last assembly has been
        /// removed.
        /// </summary>
        private void ClearActivityFields()
        {
            // Activity Fields
            _mat.DoubleVal = 0;
            _contractor.DoubleVal = 0;
            _nonContractor.DoubleVal = 0;

            _equipment.DoubleVal = 0;

            _retailLab.DoubleVal = 0;
            _wage.DoubleVal = 0;
            _burden.DoubleVal = 0;
            _overhead.DoubleVal = 0;

            _marketConditions.DoubleVal = 0;
            _replacePrice.DoubleVal = 0;
        }

        /// <summary>
        /// Puts the screen into add mode for a new assembly, or does nothing if an add is already
        /// under way or there is no current record. It closes the primary cursor so no existing
        /// assembly stays open, clears the grid selection, switches to the assembly tab and
        /// defaults the type to material. Only the component and type editors are enabled, and the
        /// support-event and direct-yield editors stay disabled.
        /// </summary>
        private void AddAsm()
        {
            if (_addMode || !CurrCtxt())
            {
                return;
            }

            PrepareUndo();
            _addMode = true;

            _ctxt.ClosePrimary();

            ClearAsmFields();
            _cmp.EditValue = "";
            _spt.EditValue = PLConst.NONE_STR;

            _asmView.ClearSelection();
            _actTabs.SelectedTab = _asmInfo;

            _asmType.Text = new PLConst().AsmTypeList.GetDisplayText("MAT");
            _cmp.Enabled = !_readOnly;
            _spt.Enabled = false;
            _directYield.Enabled = false;
            _asmType.Enabled = !_readOnly;
            _asmType.Focus();
        }

        /// <summary>
        /// Deletes every selected assembly inside one undo group. For each selected row it reopens
        /// the matching assembly record into _ctxt._temp, choosing the heading or item open call by
        /// _isHeading and by the assembly type, and deletes it only if TmpCtxt() reports a record.
        /// Only those deleted rows are collected for PostDelSel. It returns early when there is no
        /// current record or no grid selection.
        /// </summary>
        private void DelAsm()
        {
            if (!CurrCtxt())
            {
                return;
            }
            _ctxt.ClosePrimary();

            int[] asmSel;
            int i, num;
            int[] selRows;
            if (!PLCommon.GetGridSel(_asmView, out asmSel, out num, out i))
            {
                return;
            }
            List<int> selRowsList =
                new List<int>();

            PrepareUndo();
            _asmView.ClearSelection();
            // The selection is cleared and focus moved to the first row before deleting; the
            // selected handles were already captured in asmSel, so the loop reads that array and
            // not the live selection.
            _asmView.FocusedRowHandle = 0;
            _plDataMod.UndoGroupBegin(false);
            for (i = 0; i < num; i++)
            {
                // With an assembly type other than the three known values, no open call runs for
                // this row.
                Asm asm = (Asm)_asmView.GetRow(asmSel[i]);

                if (_isHeading)
                {
                    if (asm.AsmType == PLConst.EQU_ASM_DB_VAL)
                    {
                        _lastRes =
                            _plDataMod.OpenHdrActEquAsm(out _ctxt._temp, null, _plPath.HdrChain, _act,
                            Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.EquipmentCode, asm.CmpCode));
                    }
                    else if (asm.AsmType == PLConst.LAB_ASM_DB_VAL)
                    {
                        _lastRes =
                            _plDataMod.OpenHdrActLabAsm(out _ctxt._temp, null, _plPath.HdrChain, _act,
                            Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.LaborCode, asm.CmpCode));
                    }
                    else if (asm.AsmType == PLConst.MAT_ASM_DB_VAL)
                    {
                        _lastRes =
                            _plDataMod.OpenHdrActMatAsm(out _ctxt._temp, null, _plPath.HdrChain, _act,
                            Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.MaterialCode, asm.CmpCode));
                    }
                }
                else
                {
                    if (asm.AsmType == PLConst.EQU_ASM_DB_VAL)
                    {
                        _lastRes =
                            _plDataMod.OpenItmActEquAsm(out _ctxt._temp, null, _cat, _sel, _act,
                            Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.EquipmentCode, asm.CmpCode));
                    }
                    else if (asm.AsmType == PLConst.LAB_ASM_DB_VAL)
                    {
                        _lastRes =
                            _plDataMod.OpenItmActLabAsm(out _ctxt._temp, null, _cat, _sel, _act,
                            Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.LaborCode, asm.CmpCode));
                    }
                    else if (asm.AsmType == PLConst.MAT_ASM_DB_VAL)
                    {
                        _lastRes =
                            _plDataMod.OpenItmActMatAsm(out _ctxt._temp, null, _cat, _sel, _act,
                            Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.MaterialCode, asm.CmpCode));
                    }
                }

                if (TmpCtxt())
                {
                    _plDataMod.DeleteCurrent(ref _ctxt._temp);
                    selRowsList.Add(asmSel[i]);
                }
            }
            _plDataMod.UndoGroupEnd();

            selRows = selRowsList.ToArray();
            // PostDelSel receives the first selected handle and the list of rows that were
            // actually deleted.
            PLCommon.PostDelSel(_asmView, asmSel[0], selRowsList);

            // When the grid is empty afterwards, all assembly and price fields are cleared and the
            // editors disabled; SetAsmTypeEnabling then re-evaluates which price fields the
            // remaining assemblies lock.
            if (_asmView.RowCount == 0)
            {
                ClearAsmFields();
                EnableAsmFields(false);
                ClearActivityFields();
                _deleteAsm.Enabled = false;
            }
            SetAsmTypeEnabling();
        }
        #endregion
        #region Event Handlers

        private void _Definition_Resize(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Ignores programmatic changes, a missing record and a cleared selection; otherwise it
        /// records undo and passes true to ActTypeChg when the second entry, the link, is chosen.
        /// </summary>
        private void _Type_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_updating || !CurrCtxt() || _type.SelectedIndex == -1)
            {
                return;
            }
            PrepareUndo();

            ActTypeChg(_type.SelectedIndex == 1 ? true : false);
        }

        /// <summary>
        /// Shows the newly focused assembly. It closes the primary cursor, leaves any add in
        /// progress, then reopens the assembly record into _ctxt._primary, choosing the heading or
        /// item variant by _isHeading and type, and sets the type combo text. Nothing further
        /// happens when the list is empty or the handle has no row. SetAsmInfo runs under _updating
        /// so filling the editors does not fire their change handlers.
        /// </summary>
        private void _asmView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            _ctxt.ClosePrimary();

            CancelAdd();

            if (_asmList.Count < 1)
            {
                return;
            }

            Asm asm = (Asm)_asmView.GetRow(e.FocusedRowHandle);
            if (asm == null)
            {
                return;
            }

            // Build up data
            DbUIList asmTypes = new PLConst().AsmTypeList;
            if (_isHeading)
            {
                if (asm.AsmType == PLConst.EQU_ASM_DB_VAL)
                {
                    // Grid rows hold display codes, so each is converted back with
                    // CmpCodeFromDisplay for the matching division before the record is opened.
                    _lastRes =
                        _plDataMod.OpenHdrActEquAsm(out _ctxt._primary, null, _plPath.HdrChain, _act,
                        Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.EquipmentCode, asm.CmpCode));
                    _asmType.Text = asmTypes.GetDisplayText(PLConst.EQU_ASM_DB_VAL);
                }
                else if (asm.AsmType == PLConst.LAB_ASM_DB_VAL)
                {
                    _lastRes =
                        _plDataMod.OpenHdrActLabAsm(out _ctxt._primary, null, _plPath.HdrChain, _act,
                        Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.LaborCode, asm.CmpCode));
                    _asmType.Text = asmTypes.GetDisplayText(PLConst.LAB_ASM_DB_VAL);
                }
                else if (asm.AsmType == PLConst.MAT_ASM_DB_VAL)
                {
                    _lastRes =
                        _plDataMod.OpenHdrActMatAsm(out _ctxt._primary, null, _plPath.HdrChain, _act,
                        Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.MaterialCode, asm.CmpCode));
                    _asmType.Text = asmTypes.GetDisplayText(PLConst.MAT_ASM_DB_VAL);
                }
            }
            else
            {
                if (asm.AsmType == PLConst.EQU_ASM_DB_VAL)
                {
                    _lastRes =
                        _plDataMod.OpenItmActEquAsm(out _ctxt._primary, null, _cat, _sel, _act,
                        Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.EquipmentCode, asm.CmpCode));
                    _asmType.Text = asmTypes.GetDisplayText(PLConst.EQU_ASM_DB_VAL);
                }
                else if (asm.AsmType == PLConst.LAB_ASM_DB_VAL)
                {
                    _lastRes =
                        _plDataMod.OpenItmActLabAsm(out _ctxt._primary, null, _cat, _sel, _act,
                        Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.LaborCode, asm.CmpCode));
                    _asmType.Text = asmTypes.GetDisplayText(PLConst.LAB_ASM_DB_VAL);
                }
                else if (asm.AsmType == PLConst.MAT_ASM_DB_VAL)
                {
                    _lastRes =
                        _plDataMod.OpenItmActMatAsm(out _ctxt._primary, null, _cat, _sel, _act,
                        Xm8State.Translator.CmpCodeFromDisplay(Core.Data.DivType.MaterialCode, asm.CmpCode));
                    _asmType.Text = asmTypes.GetDisplayText(PLConst.MAT_ASM_DB_VAL);
                }
            }

            // Display info
            bool updating = _updating;
            _updating = true;
            SetAsmInfo(asm);
            _updating = updating;
        }

        private void _addAsm_Click(object sender, System.EventArgs e)
        {
            AddAsm();
        }

        /// <summary>
        /// Moves focus to the assembly editors. If an add was in progress, it is abandoned and the
        /// focused row is reloaded by calling the focus handler directly with the same handle as
        /// old and new, since the grid focus itself did not change.
        /// </summary>
        private void EditAsm()
        {
            if (_addMode)
            {
                CancelAdd();
                _asmView_FocusedRowChanged(_asmView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(_asmView.FocusedRowHandle, _asmView.FocusedRowHandle));
            }

            _actTabs.SelectedTab = _asmInfo;
            _cmp.Focus();
        }

        private void _editAsm_Click(object sender, System.EventArgs e)
        {
            EditAsm();
        }

        /// <summary>
        /// Enter in the assembly grid opens the focused assembly for editing and is marked handled
        /// so the grid does not also act on it.
        /// </summary>
        private void _asmTable_ProcessGridKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                EditAsm();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only a multi-click that lands on a data row opens the editor; clicks on headers or empty
        /// space do nothing.
        /// </summary>
        private void _asmView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Clicks > 1)
            {
                GridHitInfo hi = _asmView.CalcHitInfo(new Point(e.X, e.Y));
                if (hi.InRow)
                {
                    EditAsm();
                }
            }
        }

        private void _deleteAsm_Click(object sender, System.EventArgs e)
        {
            DelAsm();
        }

        /// <summary>
        /// Writes the chosen phase to the current record after preparing undo. LookupPhaseValues
        /// maps the combo index to a default flag and a phase ID; a default choice sets the default
        /// flag, and any other choice sets the ID.
        /// </summary>
        private void _phase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (_updating || !CurrCtxt())
            {
                return;
            }
            PrepareUndo();
            bool isDefault;
            int id;
            _plDataMod.LookupPhaseValues(_phase.SelectedIndex, out isDefault, out id);
            if (_isHeading)
            {
                if (isDefault)
                {
                    ((ItmAct_Context)_plDataMod.GetHdrAct(_ctxt._current)).SetPhaseIsDefault(isDefault);
                }
                else
                {
                    ((ItmAct_Context)_plDataMod.GetHdrAct(_ctxt._current)).SetPhase(id);
                }
            }
            else
            {
                if (isDefault)
                {
                    _plDataMod.GetItmAct(_ctxt._current).SetPhaseIsDefault(isDefault);
                }
                else
                {
                    _plDataMod.GetItmAct(_ctxt._current).SetPhase(id);
                }
            }

        }

        /// <summary>
        /// Stores the includes text on the current record after preparing undo. Item records
        /// convert it from display form using _cat, _sel and _act first, while heading records
        /// store the text as typed.
        /// </summary>
        private void _includes_TextChanged(object sender, System.EventArgs e)
        {
            if (_updating || !CurrCtxt())
            {
                return;
            }
            PrepareUndo();
            if (_isHeading)
            {
                ((ItmAct_Context)_plDataMod.GetHdrAct(_ctxt._current)).SetDefIncludes(_includes.Text);
            }
            else
            {
                _plDataMod.GetItmAct(_ctxt._current).SetDefIncludes(
                    Xm8State.Translator.ItemActDefnIncludedFromDisplay(_cat, _sel, _act, _includes.Text));
            }
        }

        /// <summary>
        /// Works like the includes handler for the excludes text, with the same display conversion
        /// applied to item records only.
        /// </summary>
        private void _excludes_TextChanged(object sender, System.EventArgs e)
        {
            if (_updating || !CurrCtxt())
            {
                return;
            }
            PrepareUndo();
            if (_isHeading)
            {
                ((ItmAct_Context)_plDataMod.GetHdrAct(_ctxt._current)).SetDefExcludes(_excludes.Text);
            }
            else
            {
                _plDataMod.GetItmAct(_ctxt._current).SetDefExcludes(
                    Xm8State.Translator.ItemActDefnExcludedFromDisplay(_cat, _sel, _act, _excludes.Text));
            }
        }
        #endregion
	}
}
