/*
 * Handles the assembly and sales-tax side of a screen that edits one activity of a price-list item
 * or heading. The assembly path converts the picked display codes to database codes, adds the
 * record through _plDataMod into _ctxt._primary, and reads the component and any support event
 * through _ctxt._temp. It then computes yield and taxed price, appends an Asm row to _asmList and
 * rebinds the grid. The tax path reacts to jurisdiction or job-type changes, rebuilds the job-type
 * list and has CalcTaxes pair each STax record with the activity's computed tax arrays by
 * position. Each read reuses _ctxt._temp, so it is closed before and after use, and _lastRes holds
 * the result of the latest data call.
 */
using System;
using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Interface.ITables;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Ixrerio.Rpt.PLAB;
using Ixrerio.UI.PrintLib;
using Ixrerio.Busi.Monetary;
using Core.Rpt.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using PLConst = Ixrerio.Data.ProjPLShared.PLConst;
using Ixrerio.Busi;

namespace Ixrerio.UI.PLControls
{
	public partial class ItemActivity : PLScreen
	{
		/////////////////////////////////////////////////////////////////////////////
		// Component and Support-Event Links

		private void GoToCmp()
		{
			// Picks the target screen from the assembly type's database value: EQU opens the
			// equipment component screen, RLB the labor one, and any other value, MAT included,
			// the material one; the state focuses _cmpTable and selects the current component.
			PLPath path;
			string typeCmp = CoreForm.GetComboDbValue(_asmType);
			if(typeCmp == "EQU")
			{
				path = new PLPath(_plDataMod,PLPath.GetTreePath(_plDataMod,ScreenType.CmpEqu),ScreenType.CmpEqu);
				path.ScreenState = new CmpMatScrState{FocusCtl="_cmpTable", FocusCmp=_cmp.EditValue.ToString(),SelCmps = new[]{_cmp.EditValue.ToString()}};
			}
			else if(typeCmp == "RLB")
			{
				path = new PLPath(_plDataMod,PLPath.GetTreePath(_plDataMod,ScreenType.CmpLab),ScreenType.CmpLab);
				path.ScreenState = new CmpLabScrState{FocusCtl="_cmpTable", FocusCmp=_cmp.EditValue.ToString(),SelCmps = new[]{_cmp.EditValue.ToString()}};
			}
			else
			{
				path = new PLPath(_plDataMod,PLPath.GetTreePath(_plDataMod,ScreenType.CmpMat),ScreenType.CmpMat);
				path.ScreenState = new CmpMatScrState{FocusCtl="_cmpTable", FocusCmp=_cmp.EditValue.ToString(),SelCmps = new[]{_cmp.EditValue.ToString()}};
			}
			// Navigation is handed off to the delegate holder.
			_plDelegates.Navigate(path);
		}
		private void _cmp_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonClickEventArgs e)
		{
			// Any other button index is ignored here.
			if(e.Button == 1)					// forward navigation
				GoToCmp();
		}
		private void _compCodeLbl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			GoToCmp();
		}
		/// <summary>
		/// Mirrors GoToCmp for the support-event field, using the same type split and focusing
		/// _sptTable instead.
		/// </summary>
		private void GoToSpt()
		{
			PLPath path;
			string typeCmp = CoreForm.GetComboDbValue(_asmType);
			if (typeCmp == "EQU")
			{
				path = new PLPath(_plDataMod, PLPath.GetTreePath(_plDataMod, ScreenType.SptEqu), ScreenType.SptEqu);
				path.ScreenState = new SptMatScrState{FocusCtl = "_sptTable", FocusSpt = _spt.EditValue.ToString(), SelSpts = new[]{_spt.EditValue.ToString()}};
			}
			else if (typeCmp == "RLB")
			{
				path = new PLPath(_plDataMod, PLPath.GetTreePath(_plDataMod, ScreenType.SptLab), ScreenType.SptLab);
				path.ScreenState = new SptLabScrState{FocusCtl = "_sptTable", FocusSpt = _spt.EditValue.ToString(), SelSpts = new[]{_spt.EditValue.ToString()}};
			}
			else
			{
				path = new PLPath(_plDataMod, PLPath.GetTreePath(_plDataMod, ScreenType.SptMat), ScreenType.SptMat);
				path.ScreenState = new SptMatScrState{FocusCtl = "_sptTable", FocusSpt = _spt.EditValue.ToString(), SelSpts = new[]{_spt.EditValue.ToString()}};
			}
			_plDelegates.Navigate(path);
		}
		private void _spt_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonClickEventArgs e)
		{
			if (e.Button == 1)					// forward navigation
				GoToSpt();
		}
		private void _supEventLbl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			GoToSpt();
		}
		/////////////////////////////////////////////////////////////////////////////
		private AssemblyContents AsmToAC(Asm asm)
		{
			// Every field of ac is assigned before return because it is used without a constructor
			// call, so a field added to this struct must also be set here.
			AssemblyContents ac;
			string cmpCodeDiv=AsmTypeToDiv(asm.AsmType);
			ac.component = Xm8State.Translator.CmpCodeFromDisplay(cmpCodeDiv,asm.CmpCode);
			ac.directYield = asm.DirectYield;
			// A support event of NONE_STR becomes an empty code, the same rule AddAssembly applies
			// when storing.
			ac.supportingEvent = asm.Spt == PLConst.NONE_STR ? "" : Xm8State.Translator.SptCodeFromDisplay(cmpCodeDiv,asm.Spt);
			return ac;
		}
		/// <summary>
		/// Maps the type's database value to its one-letter division: MAT gives M, RLB gives L, and
		/// any other value, EQU or an empty string included, gives E.
		/// </summary>
		private string AsmTypeToDiv(string asmDbVal)
		{
			if (asmDbVal == "MAT")
				return "M";
			if (asmDbVal == "RLB")
				return "L";
			return "E";
		}
		private bool AddErr()
		{
			// Any result is a failure, Duplicate (error number 0) included; only a null result
			// lets the add go on.
			if (_lastRes != null)
			{
				// The warning shows the text of the failing result.
				MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_ASSEMB(_lastRes._text));
				return true;
			}
			return false;
		}
		// cmp is the display name and it is converted to the database before storing.
		// We assume that it has been checked for validity.
		//
		private bool AddAssembly(string cmp)
		{
			// Closed first because the Add call below writes the new record's context into
			// _ctxt._primary through its out parameter.
			_ctxt.ClosePrimary();
			// spt can be null for these database values
			string spt = (string)_spt.EditValue;
			string typeCmp = CoreForm.GetComboDbValue(_asmType);

			// add the assembly to act context using database values (1 char for type)
			string typeDiv = AsmTypeToDiv(typeCmp);

			string asmCmpCode = Xm8State.Translator.CmpCodeFromDisplay(typeDiv, cmp);
			// Converted once here so each branch uses the same database codes for the add and the
			// lookups.
			string asmSptCode = spt == PLConst.NONE_STR ? "" : Xm8State.Translator.SptCodeFromDisplay(typeDiv, spt);

			string ucode;
			// These stay 0 only for an unknown type, and that case returns false before they are
			// used.
			double cmpRate = 0;
			double yield = 0, taxed = 0;
			if (typeCmp == "EQU")
			{
				if (_isHeading)
				{
					// Heading activities are keyed by the header chain, while item activities
					// below use _cat and _sel.
					_lastRes = _plDataMod.AddHdrActEquAsm(out _ctxt._primary, _plPath.HdrChain, _act, asmCmpCode);
					// A failed add returns before the grid, _addMode or the type combo are
					// touched, so the screen stays in add mode.
					if (AddErr())
						return false;
					HdrActEquAsm_Context ach = _plDataMod.GetHdrActEquAsm(_ctxt._primary);

					// The component is read into ce, then the temp context is closed at once so
					// the support-event read can reuse _ctxt._temp.
					_lastRes = _plDataMod.OpenCmpEqu(out _ctxt._temp, null, asmCmpCode);
					CmpEqu_Context ce = _plDataMod.GetCmpEqu(_ctxt._temp);
					_ctxt.CloseTemp();

					SptEqu_Context spec = null;
					if (spt != PLConst.NONE_STR)
					{
						_lastRes = _plDataMod.OpenSptEqu(out _ctxt._temp, null, asmSptCode);
						spec = _plDataMod.GetSptEqu(_ctxt._temp);
						_ctxt.CloseTemp();
					}
					// With no support event the rate is 0, and that 0 goes into both Yield and
					// AsmPricePerUnit.
					cmpRate = spec == null ? 0 : spec.Rate;
					//don't round important to match up with DataDoc's rounding
					yield = Calculate.Yield(ach.DY, cmpRate);
					// asm price is unit price not including direct yield multiplied times one over the supporting
					// event rate divided by one over the direct yield.
					taxed = Calculate.AsmPricePerUnit(ce.UnitPrice, ach.DY, cmpRate, true, false);
					ucode = ce.Unit;

					// The row stores display forms of code, unit and descriptions, with the raw
					// direct yield taken from the new assembly record.
					_asmList.Add(new Asm("EQU",cmp, Xm8State.Translator.CmpDescToDisplay(typeDiv, asmCmpCode, ce.Desc),ce.UnitPrice,
						Xm8State.Translator.UnitCodeToDisplay(ucode), ach.DY, spt,
						cmpRate, spec == null ? "" : Xm8State.Translator.SptDescToDisplay(typeDiv, asmSptCode, spec.Desc),
						false, yield, taxed));
				}
				else	// pl item
				{
					// Same steps as the heading branch, but the record is added under the item's
					// category and selection.
					_lastRes = _plDataMod.AddItmActEquAsm(out _ctxt._primary, _cat, _sel, _act, asmCmpCode);
					if (AddErr())
						return false;
					ItmActEquAsm_Context ach = _plDataMod.GetItmActEquAsm(_ctxt._primary);
					_lastRes = _plDataMod.OpenCmpEqu(out _ctxt._temp, null, asmCmpCode);
					CmpEqu_Context ce = _plDataMod.GetCmpEqu(_ctxt._temp);
					_ctxt.CloseTemp();

					SptEqu_Context spec = null;
					if (spt != PLConst.NONE_STR)
					{
						_lastRes = _plDataMod.OpenSptEqu(out _ctxt._temp, null, asmSptCode);
						spec = _plDataMod.GetSptEqu(_ctxt._temp);
						_ctxt.CloseTemp();
					}
					cmpRate = spec == null ? 0 : spec.Rate;
					//don't round important to match up with DataDoc's rounding
					yield = Calculate.Yield(ach.DY, cmpRate);
					// asm price is unit price not including direct yield multiplied times one over the supporting
					// event rate divided by one over the direct yield.
					taxed = Calculate.AsmPricePerUnit(ce.UnitPrice, ach.DY, cmpRate, true, false);
					ucode = ce.Unit;
				
					_asmList.Add(new Asm("EQU",cmp, Xm8State.Translator.CmpDescToDisplay(typeDiv, asmCmpCode, ce.Desc),ce.UnitPrice,
						Xm8State.Translator.UnitCodeToDisplay(ucode), ach.DY, 
						spt, cmpRate, spec == null ? "" : Xm8State.Translator.SptDescToDisplay(typeDiv, asmSptCode, spec.Desc),
						false, yield, taxed));
				}
			}
			else if (typeCmp == "RLB")
			{
				if (_isHeading)
				{
					_lastRes = _plDataMod.AddHdrActLabAsm(out _ctxt._primary, _plPath.HdrChain, _act, asmCmpCode);
					if (AddErr())
						return false;
					HdrActLabAsm_Context ach = _plDataMod.GetHdrActLabAsm(_ctxt._primary);
					_lastRes = _plDataMod.OpenCmpLab(out _ctxt._temp, null, asmCmpCode);
					CmpLab_Context cl = _plDataMod.GetCmpLab(_ctxt._temp);
					_ctxt.CloseTemp();

					SptLab_Context spopt = null;
					if (spt != PLConst.NONE_STR)
					{
						_lastRes = _plDataMod.OpenSptLab(out _ctxt._temp, null, asmSptCode);
						spopt = _plDataMod.GetSptLab(_ctxt._temp);
						_ctxt.CloseTemp();
					}
					// Labor has no stored unit price here; it is built from Base, Markup and
					// Burden, and that value is used both as the row's price and in the taxed
					// price.
					double lpu = Calculate.Lab(cl.Base, cl.Markup, cl.Burden);
					// The labor rate comes from GetLaborRate instead of a Rate property, and its
					// description from GetLaborDesc.
					cmpRate = spopt == null ? 0 : GetLaborRate(spopt);
					//don't round important to match up with DataDoc's rounding
					yield = Calculate.Yield(ach.DY, cmpRate);
					// asm price is unit price not including direct yield multiplied times one over the supporting
					// event rate divided by one over the direct yield.
					taxed = Calculate.AsmPricePerUnit(lpu, ach.DY, cmpRate, true, true);
					ucode = cl.Unit;

					_asmList.Add(new Asm("RLB",cmp, Xm8State.Translator.CmpDescToDisplay(typeDiv, asmCmpCode, cl.Desc), lpu,
						Xm8State.Translator.UnitCodeToDisplay(ucode),	ach.DY, 
						spt, cmpRate, spopt == null ? "" : Xm8State.Translator.SptDescToDisplay(typeDiv, asmSptCode, GetLaborDesc(spopt)),
						false, yield, taxed));
				}
				else	// pl item
				{
					_lastRes = _plDataMod.AddItmActLabAsm(out _ctxt._primary, _cat, _sel, _act, asmCmpCode);
					if (AddErr())
						return false;
					ItmActLabAsm_Context ach = _plDataMod.GetItmActLabAsm(_ctxt._primary);
					_lastRes = _plDataMod.OpenCmpLab(out _ctxt._temp, null, asmCmpCode);
					CmpLab_Context cl = _plDataMod.GetCmpLab(_ctxt._temp);
					_ctxt.CloseTemp();

					SptLab_Context spopt = null;
					if (spt != PLConst.NONE_STR)
					{
						_lastRes = _plDataMod.OpenSptLab(out _ctxt._temp, null, asmSptCode);
						spopt = _plDataMod.GetSptLab(_ctxt._temp);
						_ctxt.CloseTemp();
					}
					double lpu = Calculate.Lab(cl.Base, cl.Markup, cl.Burden);
					cmpRate = spopt == null ? 0 : GetLaborRate(spopt);
					//don't round important to match up with DataDoc's rounding
					yield = Calculate.Yield(ach.DY, cmpRate);
					// asm price is unit price not including direct yield multiplied times one over the supporting
					// event rate divided by one over the direct yield.
					taxed = Calculate.AsmPricePerUnit(lpu, ach.DY, cmpRate, true, true);
					ucode = cl.Unit;

					_asmList.Add(new Asm("RLB",cmp,Xm8State.Translator.CmpDescToDisplay(typeDiv, asmCmpCode, cl.Desc),lpu,
						Xm8State.Translator.UnitCodeToDisplay(ucode), ach.DY, 
						spt, cmpRate, spopt == null ? "" : Xm8State.Translator.SptDescToDisplay(typeDiv, asmSptCode, GetLaborDesc(spopt)),
						false, yield, taxed));
				}
			}
			else if (typeCmp == "MAT")
			{
				if (_isHeading)
				{
					_lastRes = _plDataMod.AddHdrActMatAsm(out _ctxt._primary, _plPath.HdrChain, _act, asmCmpCode);
					if (AddErr())
						return false;
					HdrActMatAsm_Context ach = _plDataMod.GetHdrActMatAsm(_ctxt._primary);
					_lastRes = _plDataMod.OpenCmpMat(out _ctxt._temp, null, asmCmpCode);
					CmpMat_Context cm = _plDataMod.GetCmpMat(_ctxt._temp);
					_ctxt.CloseTemp();

					SptMat_Context sm = null;
					if (spt != PLConst.NONE_STR)
					{
						_lastRes = _plDataMod.OpenSptMat(out _ctxt._temp, null, asmSptCode);
						sm = _plDataMod.GetSptMat(_ctxt._temp);
						_ctxt.CloseTemp();
					}
					// The material support context is read through Spt_Context to reach Rate and
					// Desc.
					cmpRate = sm == null ? 0 : ((Spt_Context)sm).Rate;
					//don't round important to match up with DataDoc's rounding
					yield = Calculate.Yield(ach.DY, cmpRate);
					// asm price is unit price not including direct yield multiplied times one over the supporting
					// event rate divided by one over the direct yield.
					taxed = Calculate.AsmPricePerUnit(cm.UnitPrice, ach.DY, cmpRate, true, false);
					ucode = cm.Unit;

					_asmList.Add(new Asm("MAT", cmp, Xm8State.Translator.CmpDescToDisplay(typeDiv, asmCmpCode, cm.Desc),cm.UnitPrice,
						Xm8State.Translator.UnitCodeToDisplay(ucode), ach.DY, 
						spt, cmpRate, sm == null ? "" : Xm8State.Translator.SptDescToDisplay(typeDiv, asmSptCode, ((Spt_Context)sm).Desc),
						false, yield, taxed));
				}
				else
				{
					_lastRes = _plDataMod.AddItmActMatAsm(out _ctxt._primary, _cat, _sel, _act, asmCmpCode);
					if (AddErr())
						return false;
					ItmActMatAsm_Context ams = _plDataMod.GetItmActMatAsm(_ctxt._primary);
					_lastRes = _plDataMod.OpenCmpMat(out _ctxt._temp, null, asmCmpCode);
					CmpMat_Context cm = _plDataMod.GetCmpMat(_ctxt._temp);
					_ctxt.CloseTemp();

					SptMat_Context sm = null;
					if (spt != PLConst.NONE_STR)
					{
						_lastRes = _plDataMod.OpenSptMat(out _ctxt._temp, null, asmSptCode);
						sm = _plDataMod.GetSptMat(_ctxt._temp);
						_ctxt.CloseTemp();
					}

					cmpRate = sm == null ? 0 : ((Spt_Context)sm).Rate;
					//don't round important to match up with DataDoc's rounding
					yield = Calculate.Yield(ams.DY, cmpRate);
					// asm price is unit price not including direct yield multiplied times one over the supporting
					// event rate divided by one over the direct yield.
					taxed = Calculate.AsmPricePerUnit(cm.UnitPrice, ams.DY, cmpRate, true, false);
					ucode = cm.Unit;

					_asmList.Add(new Asm("MAT",cmp, Xm8State.Translator.CmpDescToDisplay(typeDiv, asmCmpCode, cm.Desc),cm.UnitPrice,
						Xm8State.Translator.UnitCodeToDisplay(ucode), ams.DY, 
						spt, cmpRate, sm == null ? "" : Xm8State.Translator.SptDescToDisplay(typeDiv, asmSptCode, ((Spt_Context)sm).Desc),
						false, yield, taxed));
				}
			}
			else
				return false;

			// Reached only after a successful add; the type combo is locked here, and
			// SetAsmTypeEnabling below decides its final state.
			_asmType.Enabled = false;

			// After any successful add the list holds at least the new row, so this block always
			// runs.
			if (_asmList.Count > 0)
			{
				// The row key is display type text joined directly to the component code, so with
				// type text T and code C the new row is found by "TC".
				string typeValue = new PLConst().AsmTypeList.GetDisplayText(typeCmp);
				_asmTable.DataSource = _asmList;
				_asmTable.RefreshDataSource();

				EnableAsmFields(true);
				_deleteAsm.Enabled = !_readOnly;
				PLCommon.SetSelNFocus(_asmView,new[]{AsmType.FieldName, CompCode.FieldName},
					new[]{typeValue + cmp}, typeValue + cmp);
			}
			// _updating is raised around this assignment so code that checks it can tell it apart
			// from a user edit.
			_updating = true;
			_cmp.EditValue = cmp;
			_updating = false;

			// Leaving add mode means a later close of the _cmp dropdown does not add a second
			// assembly.
			_addMode = false;
			SetAsmTypeEnabling();
			return true;
		}
		private void _cmp_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			// Read-only is restored from _readOnly each time the dropdown closes.
			_cmp.Properties.ReadOnly = _readOnly;
			string cmp = e.Value as string;
			// Adds only in add mode, with a type chosen and a non-empty string picked; null, empty
			// or non-string values are ignored.
			if (_addMode && _asmType.SelectedIndex != -1 && cmp != null && cmp.Length > 0)
			{
				// Undo state is taken before the add, and the add's true or false result is not
				// used here.
				PrepareUndo();
				AddAssembly(cmp);
			}
		}
		private void _spt_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
		{
			_spt.Properties.ReadOnly = _readOnly;
		}
		/////////////////////////////////////////////////////////////////////////////
		private void ClearSTaxFields()
		{
			// One chained assignment zeroes all three tax totals.
			_salesTax.DoubleVal = _untaxedPrice.DoubleVal = _taxedPrice.DoubleVal = 0;
		}
		private void SetJobTypes(Juris_Context juris)
		{
			// Without a primary context the combo is left as it is.
			if (PrimCtxt() == false)
				return;

			// Before clearing, preserve the selection.
			int jobIx = _jobType.SelectedIndex;
			// No selection (-1) becomes 0 so the first entry is selected after the rebuild.
			if (jobIx < 0) jobIx=0;

			_jobType.Items.Clear();
			// Two entries are always added, blank when the jurisdiction has no tax job type, so
			// index 0 or 1 stays valid after the rebuild.
			string[] items = new[] { "", "" };
			if (juris.UseTaxJobType == true)
			{
				items[0] = juris.TaxLabel1;
				items[1] = juris.TaxLabel2;
				_jobType.Visible = true;
				_jobTypeLbl.Visible = true;
			}
			else
			{
				_jobType.Visible = false;
				_jobTypeLbl.Visible = false;
			}
			_jobType.Items.AddRange(items);

			_jobType.SelectedIndex = jobIx;
		}

		private void CalcTaxes()
		{
			// Any leftover temp context is closed before the tax records are read into it.
			_ctxt.CloseTemp();
			_taxList.Clear();

			// if no current context then nothing to do but clear taxes
			if (CurrCtxt() == false || _isHeading)
			{
				ClearSTaxFields();
				_taxTable.RefreshDataSource();
				return;
			}
			string juris = _juris.Text;
			// A hidden job-type combo passes -1; a visible one with no selection passes 0.
			int jobTypeOffset = -1;
			if (_jobType.Visible)
			{
				jobTypeOffset = _jobType.SelectedIndex;
				if (jobTypeOffset < 0) jobTypeOffset=0;
			}

			double[] taxBases;
			double[] taxAmounts;
			double taxRes;
			string taxInfo;
			// An empty jurisdiction or failed tax lookup clears the totals and leaves the grid
			// empty.
			if(juris.Length==0 || _plDataMod.GetItmAct(_ctxt._current).GetSalesTaxInfo(juris, LaborEfficiency, jobTypeOffset, out taxBases, out taxAmounts, out taxRes, out taxInfo) == false)
			{
				ClearSTaxFields();
				_taxTable.RefreshDataSource();
				return;
			}
			//Grab the STaxes and setup or list
			_lastRes = _plDataMod.OpenSTax(out _ctxt._temp, null, juris, null);
			int cnt = 0;
			// Walks the jurisdiction's STax records while each open succeeds, pairing record cnt
			// with taxAmounts[cnt] and taxBases[cnt]; with three records and arrays of two, the
			// third row gets 0.0 amount and 0.0 base.
			while(_lastRes == null && TmpCtxt())
			{
				STax_Context ctxt = _plDataMod.GetSTax(_ctxt._temp);
				_taxList.Add(new SmSalesTax(Xm8State.Translator.SalesTaxDescToDisplay(ctxt.Type), cnt >= taxAmounts.Length ? 0.0 : taxAmounts[cnt], ctxt.Rate, cnt >= taxBases.Length ? 0.0 : taxBases[cnt]));
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
				cnt++;
			}

			// The data source is set only when rows exist, but the refresh runs either way so a
			// cleared list is redrawn.
			if (_taxList.Count > 0)
				_taxTable.DataSource = _taxList;
			_taxTable.RefreshDataSource();

			//Update other totals
			_salesTax.DoubleVal = taxRes;
			// taxes are with the non-cookie value
			_untaxedPrice.DoubleVal = _replacePrice.DoubleVal;
			// The taxed price adds the total tax to the replacement price, so 100 plus tax 7.5
			// gives 107.5.
			_taxedPrice.DoubleVal = _replacePrice.DoubleVal + taxRes;

			// The loop leaves the last opened context in _ctxt._temp, so it is closed here.
			_ctxt.CloseTemp();
		}

		private void _juris_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_ctxt.CloseTemp();
			// The jurisdiction is looked up by its displayed text; job types are rebuilt only if
			// it is found, but taxes are recalculated in every case.
			_lastRes = _plDataMod.OpenJuris(out _ctxt._temp, null, _juris.Text);
			if (_lastRes == null && TmpCtxt())
			{
				Juris_Context juris = _plDataMod.GetJuris(_ctxt._temp);
				SetJobTypes(juris);
			}
			_ctxt.CloseTemp();

			CalcTaxes();
		}

		private void _jobType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A new job-type offset changes the tax arrays, so everything is recalculated.
			CalcTaxes();
		}
		private void _print_Click(object sender, EventArgs e)
		{
			// The report is built from the item with its activities and assemblies; if gathering
			// fails, a warning is shown and no report is made.
			TransferItemDoc document = TransferItemDoc.Create();
			// get the information using our standard calls - this call needs to request department numbers
			if (document.GetFromPriceList(_plDataMod.PL, _cat, _sel, _act, ItemFlags.Item | ItemFlags.Activities | ItemFlags.Assemblies, LaborEfficiency) == ErrorStatus.Success)
			{
				// use the document to prepare the report answer object
				TransferAnswerBase answer = new TransferAnswerBase(_plDataMod.PL, LaborEfficiency, document, _act, Xm8State);
				// print a report from this object
				PrintLibUI.GenerateReport(Xm8State, "PRICE_LIST_ITEM", answer, default(PrintFormat), this, "", false, false, null);
			}
			else
				MessageBoxOld.Warning(this, RS.PMT_TRACKER_CANT_DISP_RPT);
		}

		/////////////////////////////////////////////////////////////////////////////

		public override void GetScreenState()
		{
			// Captures selections, focus, tab and jurisdiction into a new state object stored on
			// _plPath, which SetScreenState reads back.
			ItmActScrState state = new ItmActScrState();
			state.ItemScreen = PLCommon.GetItmScrFromAct(_act);
			state.FocusCtl = PLCommon.GetActiveControl(this).Name;
			// Assembly rows are keyed by the type and code columns, the same pair AddAssembly uses
			// to select a new row.
			PLCommon.GetSelNFocus(_asmView,new[]{AsmType.FieldName, CompCode.FieldName},
										out state.SelAsms,out state.FocusAsm);
			PLCommon.GetSelNFocus(_taxView, "Name",
										out state.SelTaxes, out state.FocusTax);
			state.SelTab = _actTabs.SelectedIndex;
			state.SelJuris = _juris.SelectedIndex;
			_plPath.ScreenState = state;
		}

		public override void SetScreenState()
		{
			// A null state leaves the screen untouched, and a state of another type is passed on
			// to the base class.
			if (_plPath.ScreenState == null)
				return;
			if (!(_plPath.ScreenState is ItmActScrState))
			{
				base.SetScreenState();
				return;
			}

			ItmActScrState state = (ItmActScrState) _plPath.ScreenState;
			PLCommon.SetSelNFocus(_asmView,new[]{AsmType.FieldName, CompCode.FieldName},
										state.SelAsms,state.FocusAsm);
			PLCommon.SetSelNFocus(_taxView, "Name",
										state.SelTaxes, state.FocusTax);
			// Grid selections are restored first, then tab and jurisdiction, and focus last so it
			// lands on the saved control.
			_actTabs.SelectedIndex = state.SelTab;
			_juris.SelectedIndex = state.SelJuris;
			SetFocusControl(state.FocusCtl);
			return;
		}

		private void _actTabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			// poor mans lazy initialization
			if (_firstTimeTax && _actTabs.SelectedTab == _salesTaxes)
			{
				// SetJurisdiction calls calculate so no need to do it again
				SetJurisdiction();
				// Cleared so jurisdiction setup runs only on the first visit to the tax tab.
				_firstTimeTax = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			// Only a disposing call releases the contained components; the base class is disposed
			// in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
