/*
 * Opens the editing dialog for a named quantity formula and returns its answer. CalculateWithUI
 * maps the uppercased formula code to one dialog class and initializes it with the shared storage.
 * It appends the translated category and selection to the dialog's title and shows it modally over
 * the given parent. It then reads Answer into qty and disposes the dialog. The result is true only
 * when the dialog closes with OK; an unknown code opens nothing, sets found to false and returns
 * false.
 */
using System;

using Core.Sys;
using Core.UI;
using Core.Interface.ITables;

using Ixrerio.Data.ProjCalcFormula;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// Summary description for Processor.
	/// </summary>
	public class Processor
	{
		/// <summary>
		/// Holds no state; CalculateWithUI is static and needs no instance.
		/// </summary>
		public Processor()
		{
		}

		/// <summary>
		/// formula must be non-null, since ToUpper is called on it. found reports whether the code
		/// was recognized, apart from whether the user confirmed, and qty is filled from Answer
		/// even when the dialog is cancelled.
		/// </summary>
		public static bool CalculateWithUI(WrapperIWin32Window parentID, string formula, string realCat, string realSel, ABSymbolTree3Doc storage, out double qty, out bool found, Ixrerio.Interface.ITables.Translator translator)
		{
			// qty stays 0 and found stays true unless the default branch runs.
			qty = 0;
			found = true;
			BaseFormulaUI form;
			// Matching uses the uppercased code, so "vrf" and "VRF" both open FormulaVRFUI; each
			// branch calls Initialize before storing its dialog in form.
			switch (formula.ToUpper())
			{
				case "BF":
					FormulaBFUI bfForm = new FormulaBFUI();
					bfForm.Initialize(storage);
					form = bfForm;
					break;
				case "CB":
					FormulaCBUI cbForm = new FormulaCBUI();
					cbForm.Initialize(storage);
					form = cbForm;
					break;
				case "COL":
					FormulaCOLUI colForm = new FormulaCOLUI();
					colForm.Initialize(storage);
					form = colForm;
					break;
				case "DK":
					FormulaDKUI dkForm = new FormulaDKUI();
					dkForm.Initialize(storage);
					form = dkForm;
					break;
				case "DRM":
					FormulaDRMUI drmForm = new FormulaDRMUI();
					drmForm.Initialize(storage);
					form = drmForm;
					break;
				case "FTG":
					FormulaFTGUI ftgForm = new FormulaFTGUI();
					ftgForm.Initialize(storage);
					form = ftgForm;
					break;
				case "FW":
					FormulaFWUI fwForm = new FormulaFWUI();
					fwForm.Initialize(storage);
					form = fwForm;
					break;
				case "GAMB":
					FormulaGAMBUI gambForm = new FormulaGAMBUI();
					gambForm.Initialize(storage);
					form = gambForm;
					break;
				case "GRF":
					FormulaGRFUI grfForm = new FormulaGRFUI();
					grfForm.Initialize(storage);
					form = grfForm;
					break;
				case "GRF2":
					FormulaGRF2UI grf2Form = new FormulaGRF2UI();
					grf2Form.Initialize(storage);
					form = grf2Form;
					break;
				case "GRFW":
					FormulaGRFWUI grfwForm = new FormulaGRFWUI();
					grfwForm.Initialize(storage);
					form = grfwForm;
					break;
				case "HFR":
					FormulaHFRUI hfrForm = new FormulaHFRUI();
					hfrForm.Initialize(storage);
					form = hfrForm;
					break;
				case "HFRT":
					FormulaHFRTUI hfrtForm = new FormulaHFRTUI();
					hfrtForm.Initialize(storage);
					form = hfrtForm;
					break;
				case "HFTR":
					FormulaHFTRUI hftrForm = new FormulaHFTRUI();
					hftrForm.Initialize(storage);
					form = hftrForm;
					break;
				case "HRF":
					FormulaHRFUI hrfForm = new FormulaHRFUI();
					// HRF and HRFW share FormulaHRFUI and differ only in the flag passed to
					// Initialize, false here and true for HRFW.
					hrfForm.Initialize(storage, false);
					form = hrfForm;
					break;
				case "HRF2":
					FormulaHRF2UI hrf2Form = new FormulaHRF2UI();
					hrf2Form.Initialize(storage);
					form = hrf2Form;
					break;
				case "HRFW":
					FormulaHRFUI hrfwForm = new FormulaHRFUI();
					hrfwForm.Initialize(storage, true);
					form = hrfwForm;
					break;
				case "JSTBF":
					FormulaJSTBFUI jstbfForm = new FormulaJSTBFUI();
					jstbfForm.Initialize(storage);
					form = jstbfForm;
					break;
				case "JSTLF":
					FormulaJSTLFUI jstlfForm = new FormulaJSTLFUI();
					jstlfForm.Initialize(storage);
					form = jstlfForm;
					break;
				case "MANS":
					FormulaMANSUI mansForm = new FormulaMANSUI();
					mansForm.Initialize(storage);
					form = mansForm;
					break;
				case "MASWALL":
					FormulaMASWALLUI maswallForm = new FormulaMASWALLUI();
					maswallForm.Initialize(storage);
					form = maswallForm;
					break;
				case "MONO":
					FormulaMONOUI monoForm = new FormulaMONOUI();
					monoForm.Initialize(storage);
					form = monoForm;
					break;
				case "RCIR":
					FormulaRCIRUI rcirForm = new FormulaRCIRUI();
					rcirForm.Initialize(storage);
					form = rcirForm;
					break;
				case "RCON":
					FormulaRCONUI rconForm = new FormulaRCONUI();
					rconForm.Initialize(storage);
					form = rconForm;
					break;
				case "SL":
					FormulaSLUI slForm = new FormulaSLUI();
					slForm.Initialize(storage);
					form = slForm;
					break;
				case "STB":
					FormulaSTBUI stbForm = new FormulaSTBUI();
					stbForm.Initialize(storage);
					form = stbForm;
					break;
				case "STN":
					FormulaSTNUI stnForm = new FormulaSTNUI();
					stnForm.Initialize(storage);
					form = stnForm;
					break;
				case "STP":
					FormulaSTPUI stpForm = new FormulaSTPUI();
					stpForm.Initialize(storage);
					form = stpForm;
					break;
				case "TR":
					FormulaTRUI trForm = new FormulaTRUI();
					trForm.Initialize(storage);
					form = trForm;
					break;
				case "TRAY":
					FormulaTRAYUI trayForm = new FormulaTRAYUI();
					trayForm.Initialize(storage);
					form = trayForm;
					break;
				case "TRCNCWAL":
					FormulaTRCNCWALUI trcncwalForm = new FormulaTRCNCWALUI();
					trcncwalForm.Initialize(storage);
					form = trcncwalForm;
					break;
				case "TRMASWAL":
					FormulaTRMASWALUI trmaswalForm = new FormulaTRMASWALUI();
					trmaswalForm.Initialize(storage);
					form = trmaswalForm;
					break;
				case "VRF":
					FormulaVRFUI vrfForm = new FormulaVRFUI();
					vrfForm.Initialize(storage);
					form = vrfForm;
					break;
				case "VRFT":
					FormulaVRFTUI vrftForm = new FormulaVRFTUI();
					vrftForm.Initialize(storage);
					form = vrftForm;
					break;
				// Returns before any dialog is built, so nothing needs disposing and qty stays 0.
				default:
					found = false;
					return false;
			}

			// The category code is also passed when translating the selection code.
			string displayRealCat = ((Translator)translator).CatCodeToDisplay(realCat);
			string displayRealSel = ((Translator)translator).SelCodeToDisplay(realCat, realSel);
			// The title becomes "<dialog title> - <category> <selection>", for example "Board Feet
			// in a Roof for a Vaulted Ceiling - A B" for display strings A and B.
			form.Text = string.Format("{0} - {1} {2}", form.Text, displayRealCat, displayRealSel);

			// ShowDialog blocks until the dialog closes; a form shown this way is not disposed on
			// close, so Dispose is called explicitly once Answer has been read.
			System.Windows.Forms.DialogResult result = form.ShowDialog(parentID);
			qty = form.Answer;
			form.Dispose();

			return (result == System.Windows.Forms.DialogResult.OK);
		}
	}
}
