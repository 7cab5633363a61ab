using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.MP;
using Core.Data;
using Core.UI.Reporting;
using Ixrerio.UI.Low;
using Core.UI.WinForms;
using Core.UI;

namespace Ixrerio.UI.Reporting
{
	public partial class RptEstList : Xm8Form
	{
		#region Member vars

		IEstimate _estTbl;
		DefinitionTypeEnum _reportType;
		SmartList3 sl;
		bool _requireTwoSelections = false;

		#endregion // Member vars

		/// <summary>
		/// Constructor.
		/// </summary>
		public RptEstList()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initialize.
		/// </summary>
		public void Initialize(IEstimate estTbl, String profile, DefinitionTypeEnum reportType, IXm8State xm8State, bool requireTwoSelections)
		{
			sl.UseNewMenuStrips = true; // new smart list

			base.Initialize(xm8State);
			
			string errorMsg;
			xm8State.ChangeProfile(profile, out errorMsg);
			
			// Reset on every Initialize, so a reused dialog never hands back an earlier pick.
			// Callers treat null as nothing chosen.
			this.SelectedDocs = null;
					
			_reportType = reportType;
			_estTbl = estTbl;
			_requireTwoSelections = requireTwoSelections;
			
			WaitIndicator wi = new WaitIndicator();
			try
			{
				sl.Initialize(xm8State);

				sl.InitForm(true); // create (from scratch) a DataTable

				ButtonEnum[] removeButtons = { ButtonEnum.Edit, ButtonEnum.Delete, ButtonEnum.Add };
				sl.RemoveFromButtons(removeButtons);

				OptionEnum[] removeOptions = { OptionEnum.AddCol, OptionEnum.CustomSearch, OptionEnum.RemCol, OptionEnum.CommonView };
				sl.RemoveFromOptions(removeOptions);
				
				// The two-estimate mode lets OK take several selected rows. The one-estimate mode leaves the designer
				// default of None.
				if (requireTwoSelections)
					sl.Flags = Core.MP.Model.SmartListModel.SLFlags.SL_OK_MULTIPLE;

				this.FillSmartListRows();
				sl.FillTable();               
			}
			finally
			{
				if (wi != null)
				{
					wi.Dispose();
				}
			}
		}
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Components

		void FillSmartListRows()		
		{
			ProjFilterDoc filterDoc = new ProjFilterDoc();
			filterDoc.CurrentProfile = true;
			filterDoc.UseFilter = true;
			filterDoc.FilterOff = false;
			// Valuation reports list only valuations. Every other report type lists estimates,
			// assignments and floods, never valuations.
			switch (_reportType)
			{
				case DefinitionTypeEnum.Valuation: filterDoc.Valuations = true;
					filterDoc.Estimates = false;
					filterDoc.Assignments = false;
					filterDoc.FemaFloods = false;
					break;

				default: filterDoc.Valuations = false;
					filterDoc.Estimates = true;
					filterDoc.Assignments = true;
					filterDoc.FemaFloods = true;
					break;
			}
			
			// The filter must be assigned before GetFilteredSelectionItems, which reads it.
			_estTbl.FilterDoc = filterDoc;
			_estTbl.Filter = true;
			List<EstimateSelectionItem> ss = _estTbl.GetFilteredSelectionItems();

			// When the query returns null, the grid is not cleared and keeps whatever rows it
			// already held.
			if (ss != null)
			{
				sl.Clear();
				foreach (EstimateSelectionItem ssItem in ss)
				{
					DataRow r = sl.DataTable.NewRow();

					// Column order must match col1 to col4. The OK handlers read the name from
					// index 0 and the profile from index 3.
					r[0] = ssItem.Name; 
					r[1] = ssItem.Description; 
					r[2] = ssItem.ProjectType;
					r[3] = ssItem.Profile;
					sl.AddRow(r);
				}
			}
			this.Invalidate();			
		}


		void OkForTwoSelections(int[] rows)
		{
			if (rows.Length != 2) // this should never happen. only checked just in case.
			{
				MessageBoxOld.Warning(this, "Please select exactly 2 estimates.");
				// DialogResult None keeps the modal dialog open after OK, so the user can change
				// the selection. The same applies to every early return below.
				this.DialogResult = DialogResult.None;
				return;
			}
			
			if (rows.Length == 2)
			{
				DataRow dr0 = this.sl.Grid.GridView.GetDataRow(rows[0]);
				DataRow dr1 = this.sl.Grid.GridView.GetDataRow(rows[1]);
				if (dr0 != null && dr1 != null)
				{
					// retrieve info about first selected estimate and determine whether it's locked (opened by another user)
					String newProjectName0 = dr0.ItemArray[0].ToString();
					String selectedProfile0 = dr0.ItemArray[3].ToString();
					// Both lock prompts run before either estimate is read, so declining the
					// second one loads nothing.
					if (!ProceedIfEstimateIsLocked(selectedProfile0, newProjectName0))
					{
						this.DialogResult = DialogResult.None;
						return;
					}

					// the same for the second selected estimate					
					String newProjectName1 = dr1.ItemArray[0].ToString();
					String selectedProfile1 = dr1.ItemArray[3].ToString();
					if (!ProceedIfEstimateIsLocked(selectedProfile1, newProjectName1))
					{
						this.DialogResult = DialogResult.None;
						return;
					}

					// read both estimates' xml from the table
					EstData newDoc0, newDoc1;
					// Short-circuit evaluation means the second estimate is not read when the
					// first fails. SelectedDocs then stays null.
					if (!GetDocFromTable(selectedProfile0, newProjectName0, out newDoc0) || !GetDocFromTable(selectedProfile1, newProjectName1, out newDoc1))
					{
						this.DialogResult = DialogResult.None;
						return;
					}
					
					// store both estimates in the SelectedDocs property
					this.SelectedDocs = new List<EstData>();
					this.SelectedDocs.Add(newDoc0);
					this.SelectedDocs.Add(newDoc1);
				}
			}
		}


		void OkForOneSelection(int[] rows)
		{		
			// An empty selection stores nothing, so SelectedDocs stays null while the dialog still
			// closes.
			if (rows.Length > 0)
			{
				int index = rows[0];
				DataRow dr = this.sl.Grid.GridView.GetDataRow(index);
				if (dr != null)
				{
					// retrieve info about the selected estimate and determine whether it's locked (opened by another user)
					String newProjectName = dr.ItemArray[0].ToString();
					String selectedProfile = dr.ItemArray[3].ToString();
					if (!ProceedIfEstimateIsLocked(selectedProfile, newProjectName))
					{
						this.DialogResult = DialogResult.None;
						return;						
					}

					// read the estimate's xml from the table
					EstData newDoc;
					if (!GetDocFromTable(selectedProfile, newProjectName, out newDoc))
					{
						this.DialogResult = DialogResult.None;
						return;
					}

					// store the estimate in the SelectedDocs property
					this.SelectedDocs = new List<EstData>();
					this.SelectedDocs.Add(newDoc);
				}
			}
		}


		/// <summary>
		/// Returns true when the estimate is not locked, or when it is locked and the user answers
		/// Yes. Any other answer returns false.
		/// </summary>
		bool ProceedIfEstimateIsLocked(string profile, string estName)
		{
			if (_estTbl.IsLocked(profile, estName, LockTypeEnum.Modify))
			{					
				DialogResult res = MessageBoxOld.YesNoQuestion(this, RS.REP_UI_EST_LST_PROJ_IN_USE(estName));					

				if (res != DialogResult.Yes)
					return false;				
			}
			return true;
		}


		bool GetDocFromTable(string profile, string estName, out EstData estData)
		{			
			// The out parameter is always assigned, but callers must ignore it when the result is
			// false.
			estData = new EstData(Xm8State);
			string errorMsg;
			if (!Xm8State.Xm8Tables.Estimate.SelectDoc(profile, estName, estData, true, out errorMsg))
			{
				MessageBoxOld.Warning(this, errorMsg);
				return false;
			}			
			return true;
		}


		/// <summary>
		/// The first selected estimate, if any, or null.
		/// </summary>
		[CanBeNull]
		public EstData SelectedDoc
		{
			get
			{
				if (this.SelectedDocs != null && this.SelectedDocs.Count > 0)
					return this.SelectedDocs[0];
				else
					return null;
			}
		}


		/// <summary>
		/// The second selected estimate, if any, or null
		/// </summary>
		[CanBeNull]
		public EstData SelectedDoc2
		{
			get
			{
				// Non-null only after a two-estimate OK succeeded.
				if (this.SelectedDocs != null && this.SelectedDocs.Count > 1)
					return this.SelectedDocs[1];
				else
					return null;
			}
		}
		
		
		/// <summary>
		/// A list of selected docs, if any, or null.
		/// </summary>
		/// <remarks>The order of items in the list is the same as the order they were selected in the smart list.</remarks>
		[CanBeNull]
		public List<EstData> SelectedDocs { get; private set; }


		void RptEstList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				this.Close();
		}


		void sl_SLOkButtonClick(object sender, EventArgs e)
		{
			// A null selection leaves SelectedDocs null and keeps the current DialogResult.
			int[] rows = sl.Grid.GridView.GetSelectedRows();
			if (rows == null)
				return;

			if (_requireTwoSelections)
				this.OkForTwoSelections(rows);
			else
				this.OkForOneSelection(rows);
		}

		#endregion // Components
	}
}
