/*
 * Part of the writer form: on load it shrinks a window that is too large for the screen's working
 * area, and three menu handlers switch the labor-efficiency mode. Each of these handlers checks
 * its own item and clears the other two, so only one mode shows as chosen. It then updates the
 * status text, applies the mode and redraws the screen. PLBackup passes timed-backup restores to
 * the business layer and turns any error text it returns into a warning over the given parent
 * window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Core.UI;

using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.PLWriter2
{
	public partial class PLWriter2 : Xm8Form
	{
		private void PLWriter2_Load(object sender, EventArgs e)
		{
			//prevent window from being sized larger than the screen
			Rectangle myScreenArea = Screen.GetWorkingArea(this);
			// Either dimension being too large triggers the resize, and both dimensions are then
			// reset together; the top is placed 3 pixels below the working area's top.
			if (this.Height > myScreenArea.Height || this.Width > myScreenArea.Width)
			{
				this.Height = myScreenArea.Height - LNK_HEIGHT;
				this.Width = myScreenArea.Width - LNK_HEIGHT;
				this.Top = myScreenArea.Top + 3;
			}
		}

		private void _miFactoredIn_Click(object sender, System.EventArgs e)
		{
			_miBrokenOut.Checked		= false;
			_miFactoredIn.Checked		= true;
			_miNewConstruction.Checked	= false;
			StatusLaborEfficiencyText(_miFactoredIn.Text);
			// The mode is applied before RefreshScreen so the redraw reflects the new
			// efficiencies.
			SetLaborEfficiencies(LaborEfficienciesType.FactoredIn);
			RefreshScreen();
		}

		private void _miBrokenOut_Click(object sender, System.EventArgs e)
		{
			_miBrokenOut.Checked		= true;
			_miFactoredIn.Checked		= false;
			_miNewConstruction.Checked	= false;
			StatusLaborEfficiencyText(_miBrokenOut.Text);
			SetLaborEfficiencies(LaborEfficienciesType.RSRWithBreakout);
			RefreshScreen();
		}

		private void _miNewConstruction_Click(object sender, System.EventArgs e)
		{
			_miBrokenOut.Checked		= false;
			_miFactoredIn.Checked		= false;
			_miNewConstruction.Checked	= true;
			StatusLaborEfficiencyText(_miNewConstruction.Text);
			SetLaborEfficiencies(LaborEfficienciesType.NewConstruction);
			RefreshScreen();
		}

		private void fillTagsDebugToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
		}

		private void _miTagsEdit_Click(object sender, System.EventArgs e)
		{
		}
	}


	public class PLBackup
	{
		public const string BACKUP_EXT = ".pbk";
		public static bool COMPRESSED = true;

		public static List<PLBackupData> RestoreTimedBackups(IWin32Window parent, IXm8State xm8State, string[] files)
		{
			string errorText;
			
			List<PLBackupData> ok = Busi.PLData.PLBackup.RestoreTimedBackups(
				xm8State, 
				files,
				out errorText); 

			// Null or empty error text means no warning is shown; the list from the business layer
			// is returned either way.
			if (!string.IsNullOrEmpty(errorText)) MessageBoxOld.Warning(parent, errorText);

			return ok;
		}
	}
}
